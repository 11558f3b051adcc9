/*
 * Turns JSON-decoded dictionaries into models. One model holds a single time/value keyframe of a
 * registered motion's pose; the other holds the identifier of a newly created module. Each
 * property here is set only inside DeSerialize, so it keeps its default until DeSerialize runs
 * with a non-null dictionary.
 */
using System.Collections.Generic;

public class GetModuleRegisterMotionListPoseData : Model 
{
    // コンストラクタ
    public GetModuleRegisterMotionListPoseData(){

    }

    // 取得値
    // registerd motionKeyTime
    public float module_registerdMotionList_motionData_poseData_poseKeyTime 
    {
        get;
        private set;
    }

    // registerd motionKeyValue
    public float module_registerdMotionList_motionData_poseData_poseKeyValue 
    {
        get;
        private set;
    }

    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // The time and the value are looked up under keys from two different key groups,
            // ModuleMotion and Mobility. Changing a constant in one group therefore affects only
            // its own field.
            module_registerdMotionList_motionData_poseData_poseKeyTime
                = JsonObject.GetFloatForKey(item, DefsJsonKey.ModuleMotion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA_TIME);
            module_registerdMotionList_motionData_poseData_poseKeyValue
                = JsonObject.GetFloatForKey(item, DefsJsonKey.Mobility.MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_VALUE);
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

public class ModuleNewModel : Model 
{
    // コンストラクタ
    public ModuleNewModel() 
    {
        
    }

    // 自作モジュールのPreID
    public int _module_new_id { get; private set; }

    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // A null item skips this read and leaves the identifier at its previous value, which
            // is 0 on a fresh instance.
            _module_new_id
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.Module.MODULE_NEW_ID);
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
