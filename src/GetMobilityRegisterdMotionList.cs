/*
 * Reads one registered motion: its motion id and a list of motion-data entries, one
 * GetMobilityRegisterMotionListMotionData per element of the nested array. GetMobilityModel
 * creates one of these per element of its register-motion array.
 */
using System.Collections.Generic;

public class GetMobilityRegisterdMotionList: Model
{
	public GetMobilityRegisterdMotionList()
	{
	}

	public int mobility_registerdMotionList_motion_Id{get; private set;}
	public List<GetMobilityRegisterMotionListMotionData> _mobility_registerMotionList_motionData{private set; get;}

	#region implemented abstract members of Model

	public override void DeSerialize (Dictionary<string, object> item)
	{
		if(item != null){
			mobility_registerdMotionList_motion_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_REGISTERMOTIONLIST_MOTION_ID);
			// Each call with a non-null item rebuilds this list, so an absent motion-data array
			// gives an empty list; a null item leaves it null on a new instance.
			_mobility_registerMotionList_motionData = new List<GetMobilityRegisterMotionListMotionData>();
			List<Dictionary<string, object>> motionData = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Mobility.MOBILITY_REGISTERMOTIONLIST_MOTIONDATA);
			for(int i = 0; i < motionData.Count; i++){
				var data = new GetMobilityRegisterMotionListMotionData();
				data.DeSerialize(motionData[i]);	
				_mobility_registerMotionList_motionData.Add(data);
			}
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
