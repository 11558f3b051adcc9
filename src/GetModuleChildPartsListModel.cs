/*
 * Holds one child part of a module as read from a JSON dictionary. It carries part ids, names, a
 * color code, joint numbers for both ends, and an int leap_Fixed flag. It also holds X/Y/Z float
 * triples for a childRoll rotation, a child center position and rotation, the part's transform
 * position, rotation and scale, and a childLeap rotation. GetModuleModel creates one instance per
 * entry of its child part list and calls DeSerialize on each. All keys come from
 * DefsJsonKey.Module, the same group the parent model uses for its own fields, and Serialize gives
 * back no dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// Unlike the mobility child-part model, both the child and parent part ids here are ints. It also
/// has no part type, module id or module-level transform.
/// </summary>
public class GetModuleChildPartsListModel : Model
{
    //!<モジュール_子モジュールID
    public int module_childPartsList_childParts_Id { get; private set; }
    //!<モジュール_親モジュールID
    public int module_childPartsList_parentParts_Id { get; private set; }
    //!<モジュール_親モジュール名
    public string module_childPartsList_parentParts_Name { get; private set; }
    //!<モジュール_子モジュール名
    public string module_childPartsList_childParts_Name { get; private set; }
    //!<モジュール_子パーツ色
    public int module_childPartsList_childParts_Color { get; private set; }
    //!<モジュール_子パーツPOS_X
    public float module_childPartsList_childRoll_rotation_X { get; private set; }
    //!<モジュール_子パーツPOS_Y
    public float module_childPartsList_childRoll_rotation_Y { get; private set; }
    //!<モジュール_子パーツPOS_Z
    public float module_childPartsList_childRoll_rotation_Z { get; private set; }
    //!<モジュール_子パーツジョイント番号
    public int module_childPartsList_childPartsJoint_No { get; private set; }
    //!<モジュール_親パーツジョイント番号
    public int module_childPartsList_parentPartsJoint_No { get; private set; }
    //!<モジュール_子パーツCenterPositionX
    public float module_childPartsList_childCenter_position_X { get; private set; }
    //!<モジュール_子パーツCenterPositionY
    public float module_childPartsList_childCenter_position_Y { get; private set; }
    //!<モジュール_子パーツCenterPositionZ
    public float module_childPartsList_childCenter_position_Z { get; private set; }
    //!<モジュール_子パーツCenterRotationX
    public float module_childPartsList_childCenter_rotation_X { get; private set; }
    //!<モジュール_子パーツCenterRotationY
    public float module_childPartsList_childCenter_rotation_Y { get; private set; }
    //!<モジュール_子パーツCenterRotationZ
    public float module_childPartsList_childCenter_rotation_Z { get; private set; }
    //!<モジュール_子パーツTransFormPositionX
    public float module_childPartsList_childParts_position_X { get; private set; }
    //!<モジュール_子パーツTransFormPositionY
    public float module_childPartsList_childParts_position_Y { get; private set; }
    //!<モジュール_子パーツTransFormPositionZ
    public float module_childPartsList_childParts_position_Z { get; private set; }
    //!<モジュール_子パーツTransFormRotationX
    public float module_childPartsList_childParts_rotation_X { get; private set; }
    //!<モジュール_子パーツTransFormRotationY
    public float module_childPartsList_childParts_rotation_Y { get; private set; }
    //!<モジュール_子パーツTransFormRotationZ
    public float module_childPartsList_childParts_rotation_Z { get; private set; }
    //!<モジュール_子パーツTransFormScaleX
    public float module_childPartsList_childParts_scale_X { get; private set; }
    //!<モジュール_子パーツTransFormScaleY
    public float module_childPartsList_childParts_scale_Y { get; private set; }
    //!<モジュール_子パーツTransFormScaleZ
    public float module_childPartsList_childParts_scale_Z { get; private set; }
    //!<モジュール_子リープローテーションX
    public float module_childPartsList_childLeap_rotation_X { get; private set; }
    //!<モジュール_子リープローテーションY
    public float module_childPartsList_childLeap_rotation_Y { get; private set; }
    //!<モジュール_子リープローテーションZ
    public float module_childPartsList_childLeap_rotation_Z { get; private set; }
    //!<モジュール_Leap固定フラグ
    public int module_childPartsList_leap_Fixed { get; private set; }


    /// <summary>
    /// Empty constructor; every property keeps its default until DeSerialize runs.
    /// </summary>
    public GetModuleChildPartsListModel()
    {
    }

    /// <summary>
    /// Each property gets one lookup by its own key, independent of the others. A repeated call
    /// overwrites every property with values from the new dictionary.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // A null item skips all lookups, leaving a new instance at 0, 0f and null strings.
        if (item != null)
        {
            // Ids and joint numbers are read with GetIntegerForKey; how a missing or non-numeric
            // value is handled is up to JsonObject.
            module_childPartsList_childParts_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_ID);
            module_childPartsList_parentParts_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Module.MODULE_PARENTPARTS_ID);
            module_childPartsList_parentParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.Module.MODULE_PARENTPARTS_NAME);
            module_childPartsList_childParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_NAME);
            // The color stays an int code.
            module_childPartsList_childParts_Color = JsonObject.GetIntegerForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_COLOR);
            // As in the mobility child-part model, the childRoll_rotation triple is read from the
            // CHILDOBJ_POSITION keys. Keep that pairing if either name changes.
            module_childPartsList_childRoll_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDOBJ_POSITION_X);
            module_childPartsList_childRoll_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDOBJ_POSITION_Y);
            module_childPartsList_childRoll_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDOBJ_POSITION_Z);
            // The child joint number is read before the parent one here, the reverse of the order
            // in the mobility model. Each still goes to its matching property.
            module_childPartsList_childPartsJoint_No = JsonObject.GetIntegerForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_JOINT_NO);
            module_childPartsList_parentPartsJoint_No = JsonObject.GetIntegerForKey(item, DefsJsonKey.Module.MODULE_PARENTPARTS_JOINT_NO);
            // The childCenter group has both a position and a rotation triple, six floats in all,
            // each from its own MODULE_CHILDCENTER key.
            module_childPartsList_childCenter_position_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDCENTER_POSITION_X);
            module_childPartsList_childCenter_position_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDCENTER_POSITION_Y);
            module_childPartsList_childCenter_position_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDCENTER_POSITION_Z);
            module_childPartsList_childCenter_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDCENTER_ROTATION_X);
            module_childPartsList_childCenter_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDCENTER_ROTATION_Y);
            module_childPartsList_childCenter_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDCENTER_ROTATION_Z);
            // The transform group is nine floats: position, rotation and scale, each in X, Y, Z
            // order.
            module_childPartsList_childParts_position_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_POSITION_X);
            module_childPartsList_childParts_position_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_POSITION_Y);
            module_childPartsList_childParts_position_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_POSITION_Z);
            module_childPartsList_childParts_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_ROTATION_X);
            module_childPartsList_childParts_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_ROTATION_Y);
            module_childPartsList_childParts_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_ROTATION_Z);
            module_childPartsList_childParts_scale_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_SCALE_X);
            module_childPartsList_childParts_scale_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_SCALE_Y);
            module_childPartsList_childParts_scale_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDPARTS_SCALE_Z);
            // childLeap_rotation is the last float triple.
            module_childPartsList_childLeap_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDLEAP_ROTATION_X);
            module_childPartsList_childLeap_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDLEAP_ROTATION_Y);
            module_childPartsList_childLeap_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Module.MODULE_CHILDLEAP_ROTATION_Z);
            // leap_Fixed is stored as an int, not a bool. Code that tests it has to decide which
            // values count as set, since nothing here limits it to 0 or 1.
            module_childPartsList_leap_Fixed = JsonObject.GetIntegerForKey(item, DefsJsonKey.Module.MODULE_LEAP_FIXED);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        // Returns null; the model only reads JSON.
        return null;
    }
}
