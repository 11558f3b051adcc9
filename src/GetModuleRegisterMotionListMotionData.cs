/*
 * Holds one motion data entry of a module's registered motion: a pose id, a pose path string and a
 * list of pose data elements. Each element is filled by
 * GetModuleRegisterMotionListPoseData.DeSerialize from its own dictionary.
 */
using System.Collections.Generic;

public class GetModuleRegisterMotionListMotionData : Model
{

    //!<モーション_PoseId
    public int module_registerdMotionList_motionData_pose_Id { get; private set; }
    //!<モーション_PosePath
    public string module_registerdMotionList_motionData_pose_Path { get; private set; }

    public List<GetModuleRegisterMotionListPoseData> _module_registerMotionList_poseData { get; private set; }

    public GetModuleRegisterMotionListMotionData()
    {
    }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            module_registerdMotionList_motionData_pose_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ModuleMotion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_ID);
            module_registerdMotionList_motionData_pose_Path = JsonObject.GetStringForKey(item, DefsJsonKey.ModuleMotion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_PATH);
            // A new list is made per call, so repeated calls do not pile up entries; with a null
            // item it stays null.
            _module_registerMotionList_poseData = new List<GetModuleRegisterMotionListPoseData>();

            List<Dictionary<string, object>> poseDataList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.ModuleMotion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA);
            // Elements keep JSON order, one per dictionary.
            for (int i = 0; i < poseDataList.Count; i++)
            {
                var element = new GetModuleRegisterMotionListPoseData();
                element.DeSerialize(poseDataList[i]);
                _module_registerMotionList_poseData.Add(element);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
