/*
 * Reads the total reaction count from a reaction dictionary, using the same Feed key that
 * GetFeedModel reads from its nested reaction object; an absent key gives 0 and a null dictionary
 * leaves the count unchanged.
 */
using System.Collections.Generic;

	public class GetReactionModel: Model
	{
		public GetReactionModel()
		{
		}

		public int _feed_Reaction_AllCount{get; private set;}
		public string _feed_Funny{get; private set;}
		public string _feed_Amazing{get; private set;}
		public string _feed_Cute{get; private set;}
		public string _feed_Cool{get; private set;}
		public string _feed_Like{get; private set;}

		#region implemented abstract members of Model

		public override void DeSerialize (Dictionary<string, object> items)
		{
			if (items != null) {
				_feed_Reaction_AllCount = JsonObject.GetIntegerForKey (items, DefsJsonKey.Feed.FEED_ALLCOUNT);
			}
		}
		public override Dictionary<string, object> Serialize ()
		{
			return null;
		}
		#endregion
	}
