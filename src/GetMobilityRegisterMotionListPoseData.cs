/*
 * Reads one pose key frame, an integer time and an integer value, at the deepest level of the
 * registered-motion nesting. Both go through GetIntegerForKey, so an absent key gives 0, and a
 * fractional number such as 2.5 is rounded by Convert.ToInt32 to the even integer 2.
 */
using System.Collections.Generic;

public class GetMobilityRegisterMotionListPoseData: Model
{
	public GetMobilityRegisterMotionListPoseData()
	{
	}

	public int mobility_registerdMotionList_motionData_poseData_poseKeyTime{get; private set;}
	public int mobility_registerdMotionList_motionData_poseData_poseKeyValue{get; private set;}


	#region implemented abstract members of Model
	public override void DeSerialize (Dictionary<string, object> item)
	{
		if(item != null){
			mobility_registerdMotionList_motionData_poseData_poseKeyTime = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_TIME);
			mobility_registerdMotionList_motionData_poseData_poseKeyValue = JsonObject.GetIntegerForKey(item, DefsJsonKey.Mobility.MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_VALUE);
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
