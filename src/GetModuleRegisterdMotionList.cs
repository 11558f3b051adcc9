/*
 * Holds a module's registered motion: a motion id, an action id and a list of motion data entries,
 * each deserialized by GetModuleRegisterMotionListMotionData.
 */
using System.Collections.Generic;

public class GetModuleRegisterdMotionList : Model
{
    //!<モーションID
    public int module_registerdMotionList_motion_Id { get; private set; }
    //!<アクションID
    public int module_registerdMotionList_action_Id { get; private set; }

    public List<GetModuleRegisterMotionListMotionData> _module_registerMotionList_motionData { get; private set; }

    public GetModuleRegisterdMotionList()
    {
    }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        // A null item leaves both ids at 0 and the list null.
        if (item != null)
        {
            module_registerdMotionList_motion_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ModuleMotion.MOTION_ITEM_MOTION_ID);
            module_registerdMotionList_action_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ModuleMotion.MOTION_ITEM_ACTION_ID);
            _module_registerMotionList_motionData = new List<GetModuleRegisterMotionListMotionData>();
            // The list key comes from DefsJsonKey.Mobility while the ids use
            // DefsJsonKey.ModuleMotion. Changes to either group must keep this key in place.
            List<Dictionary<string, object>> motionDataList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Mobility.MOBILITY_REGISTERMOTIONLIST_MOTIONDATA);
            for (int i = 0; i < motionDataList.Count; i++)
            {
                var element = new GetModuleRegisterMotionListMotionData();
                element.DeSerialize(motionDataList[i]);
                _module_registerMotionList_motionData.Add(element);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }


}
