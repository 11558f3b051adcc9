/*
 * Fills an event rank string and two integers, the rank-up points and a prized master id, from one
 * flat dictionary; absent keys give an empty string or 0, and a null dictionary leaves earlier
 * values in place.
 */
using System.Collections.Generic;

public class EventModel: Model
{
	public EventModel()
	{
	}


	public string _event_rank{get; private set;}
	public int _event_rankupPoint{get; private set;}
	public int _event_prizedMasterId{get; private set;}

	#region implemented abstract members of Model
	public override void DeSerialize (Dictionary<string, object> item)
	{
		if (item != null) {
			_event_rank = JsonObject.GetStringForKey(item, DefsJsonKey.EventHistory.EVENT_RANK);
			_event_rankupPoint = JsonObject.GetIntegerForKey(item, DefsJsonKey.EventHistory.EVENT_RANKUPPOINT);
			_event_prizedMasterId = JsonObject.GetIntegerForKey(item, DefsJsonKey.EventHistory.EVENT_PRIZEDMASTER_ID);
		}
	}

	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
