/*
 * Reads one motion-data entry of a registered motion: a pose id, a pose path string and a list of
 * pose key frames. It sits in the middle of the nesting: GetMobilityRegisterdMotionList creates
 * one per motion-data element, and it creates one GetMobilityRegisterMotionListPoseData per
 * pose-data element.
 */
using System.Collections.Generic;

public class GetMobilityRegisterMotionListMotionData: Model
{
	public GetMobilityRegisterMotionListMotionData()
	{
	}

	public int mobility_registerdMotionList_motionData_pose_Id{get; private set;}
	public string mobility_registerdMotionList_motionData_pose_Path{get; private set;}
	public List<GetMobilityRegisterMotionListPoseData> _mobility_registerMotionList_poseData{private set; get;}

	#region implemented abstract members of Model
	public override void DeSerialize (Dictionary<string, object> item)
	{
		if(item != null){
			mobility_registerdMotionList_motionData_pose_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_ID);
			mobility_registerdMotionList_motionData_pose_Path = JsonObject.GetStringForKey(item, DefsJsonKey.Mobility.MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_PATH);
			// Each call with a non-null item replaces the pose list, so it is empty rather than
			// null when the pose-data array is absent; a null item leaves it null on a new
			// instance.
			_mobility_registerMotionList_poseData = new List<GetMobilityRegisterMotionListPoseData>();
			List<Dictionary<string, object>> poseData = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Mobility.MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA);
			for(int i = 0; i < poseData.Count; i++){
				var data = new GetMobilityRegisterMotionListPoseData();
				data.DeSerialize(poseData[i]);	
				_mobility_registerMotionList_poseData.Add(data);
			}
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
