/*
 * Reads a feed entry's flat fields (id, date, name, situation, user id, copy count, thumbnail) and
 * then its total reaction count, which sits in a nested reaction object. Strings default to empty
 * and integers to 0 when their keys are missing.
 */
using System.Collections.Generic;

public class GetFeedModel: Model
{
	public GetFeedModel()
	{
	}

	public int _feed_Id{get; private set;}
	public string _feed_Date{get; private set;}
	public string _feed_Name{get; private set;}
	public int _feed_Situation{get; private set;}
	public int _feed_Reaction_AllCount{get; private set;}
	public int _feed_UserId{get; private set;}
	public int _feed_CopiedCount{get; private set;}
	public string _feed_Thumbnail{get; private set;}

	#region implemented abstract members of Model

	public override void DeSerialize (Dictionary<string, object> itemElement)
	{
		if (itemElement != null) {
			var reaction = new Dictionary<string, object> ();
			_feed_Id = JsonObject.GetIntegerForKey (itemElement, DefsJsonKey.Feed.FEED_ID);
			_feed_Date = JsonObject.GetStringForKey (itemElement, DefsJsonKey.Feed.FEED_DATE);
			_feed_Name = JsonObject.GetStringForKey (itemElement, DefsJsonKey.Feed.FEED_NAME);
			_feed_Situation = JsonObject.GetIntegerForKey (itemElement, DefsJsonKey.Feed.FEED_SITUATION);
			_feed_UserId = JsonObject.GetIntegerForKey (itemElement, DefsJsonKey.Feed.FEED_USER_ID);
			_feed_CopiedCount = JsonObject.GetIntegerForKey (itemElement, DefsJsonKey.Feed.FEED_COPIEDCOUNT);
			_feed_Thumbnail = JsonObject.GetStringForKey (itemElement, DefsJsonKey.Feed.FEED_THUMBNAIL);
			// The container is found with a FeedReaction key but the count inside it with a Feed
			// key, so both definitions have to match the response shape.
			reaction = JsonObject.GetJsonDicForKey (itemElement, DefsJsonKey.FeedReaction.FEED_REACTION_INFO);
			// Without a reaction object the count keeps its prior value, which is 0 on a new
			// instance.
			if (reaction != null) {
				_feed_Reaction_AllCount = JsonObject.GetIntegerForKey (reaction, DefsJsonKey.Feed.FEED_ALLCOUNT);
			}
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
