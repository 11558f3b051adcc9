/*
 * Reads one encounter entry from a dictionary: the encountered mobility's id, a point value and
 * the encounter time, which is kept as a string. GetMobilityModel builds one of these per element
 * of its encounter array.
 */
using System.Collections.Generic;

public class GetMobilityEncountList: Model
{
	public GetMobilityEncountList()
	{
	}

	public int mobility_encountList_encountMobility_Id{get; private set;}
	public int mobility_encountList_point{get; private set;}
	public string mobility_encountList_encount_Time{get; private set;}

	#region implemented abstract members of Model

	/// <summary>
	/// A null element, which the list helper produces for non-object array items, leaves 0, 0 and
	/// null here.
	/// </summary>
	public override void DeSerialize (Dictionary<string, object> item)
	{
		if(item != null){
			mobility_encountList_encountMobility_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_ENCOUNTLIST_ENCOUNTMOBILITY_ID);
			mobility_encountList_point = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_ENCOUNTLIST_POINT);
			mobility_encountList_encount_Time = JsonObject.GetStringForKey(item, DefsJsonKey.Mobility.MOBILITY_ENCOUNTLIST_ENCOUNT_TIME);
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
