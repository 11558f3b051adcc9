/*
 * Holds one child-part record of a MyMobility list, read from a JSON dictionary. The record
 * carries a part type, module and part ids, parent and child joint numbers, names, a color number,
 * and X/Y/Z float triples for several rotations, positions, scales and the module center. Every
 * setter is private, so DeSerialize is the only shown code that writes these properties. It reads
 * them through the JsonObject typed getters, using keys from DefsJsonKey.MyMobility. Serialize
 * produces nothing, so a caller constructs the object, calls DeSerialize with the record's
 * dictionary, and then only reads the properties.
 */
using System.Collections.Generic;

/// <summary>
/// Maps a flat JSON object onto typed properties. The ids are split by type: the part id and part
/// type are strings, while the module, parent part and parent module ids are ints. Comparing these
/// against other ids needs the matching type.
/// </summary>
public class GetMobilityChildPartsListModel : Model
{
    //!<MyMobilityリスト_パーツ種類
    public string mobility_childPartsList_Parts_Type { get; private set; }
    //!<MyMobilityリスト_モジュールID
    public int mobility_childPartsList_Module_Id { get; private set; }
    //!<MyMobilityリスト_パーツID
    public string mobility_childPartsList_childParts_Id { get; private set; }
    //!<MyMobilityリスト_親パーツID
    public int mobility_childPartsList_parentParts_Id { get; private set; }
    //!<MyMobilityリスト_親パーツ位置番号
    public int mobility_childPartsList_parentPartsJoint_No { get; private set; }
    //!<MyMobilityリスト_子パーツ位置番号
    public int mobility_childPartsList_childPartsJoint_No { get; private set; }
    //!<MyMobilityリスト_親パーツ名
    public string mobility_childPartsList_parentParts_Name { get; private set; }
    //!<MyMobilityリスト_パーツ名
    public string mobility_childPartsList_childParts_Name { get; private set; }
    //!<MyMobilityリスト_パーツ色
    public int mobility_childPartsList_childParts_Color { get; private set; }
    //!<MyMobilityリスト_パーツポジ_X
    public float mobility_childPartsList_childRoll_rotation_X { get; private set; }
    //!<MyMobilityリスト_パーツポジ_Y
    public float mobility_childPartsList_childRoll_rotation_Y { get; private set; }
    //!<MyMobilityリスト_パーツポジ_Z
    public float mobility_childPartsList_childRoll_rotation_Z { get; private set; }
    //!<MyMobilityリスト_パーツ子パーツROT_X
    public float mobility_childPartsList_childObj_rotation_X { get; private set; }
    //!<MyMobilityリスト_パーツ子パーツROT_Y
    public float mobility_childPartsList_childObj_rotation_Y { get; private set; }
    //!<MyMobilityリスト_パーツ子パーツROT_Z
    public float mobility_childPartsList_childObj_rotation_Z { get; private set; }
    //!<MyMobilityリスト_子ロール_X
    public float mobility_childPartsList_childLeap_rotation_X { get; private set; }
    //!<MyMobilityリスト_子ロール_Y
    public float mobility_childPartsList_childLeap_rotation_Y { get; private set; }
    //!<MyMobilityリスト_子ロール_Z
    public float mobility_childPartsList_childLeap_rotation_Z { get; private set; }
    //!<MyMobilityリスト_子パーツ_POS_X
    public float mobility_childPartsList_childParts_position_X { get; private set; }
    //!<MyMobilityリスト_子パーツ_POS_Y
    public float mobility_childPartsList_childParts_position_Y { get; private set; }
    //!<MyMobilityリスト_子パーツ_POS_Z
    public float mobility_childPartsList_childParts_position_Z { get; private set; }
    //!<MyMobilityリスト_子パーツ_ROT_X
    public float mobility_childPartsList_childParts_rotation_X { get; private set; }
    //!<MyMobilityリスト_子パーツ_ROT_Y
    public float mobility_childPartsList_childParts_rotation_Y { get; private set; }
    //!<MyMobilityリスト_子パーツ_ROT_Z
    public float mobility_childPartsList_childParts_rotation_Z { get; private set; }
    //!<MyMobilityリスト_子パーツ_SCALE_X
    public float mobility_childPartsList_childParts_scale_X { get; private set; }
    //!<MyMobilityリスト_子パーツ_SCALE_Y
    public float mobility_childPartsList_childParts_scale_Y { get; private set; }
    //!<MyMobilityリスト_子パーツ_SCALE_Z
    public float mobility_childPartsList_childParts_scale_Z { get; private set; }
    //!<MyMobilityリスト_モジュール_SCALE_X
    public float mobility_childPartsList_module_scale_X { get; private set; }
    //!<MyMobilityリスト_モジュール_SCALE_Y
    public float mobility_childPartsList_module_scale_Y { get; private set; }
    //!<MyMobilityリスト_モジュール_SCALE_Z
    public float mobility_childPartsList_module_scale_Z { get; private set; }
    //!<MyMobilityリスト_モジュールセンター_POSITION_X
    public float mobility_childPartsList_moduleCenter_position_X { get; private set; }
    //!<MyMobilityリスト_モジュールセンター_POSITION_Y
    public float mobility_childPartsList_moduleCenter_position_Y { get; private set; }
    //!<MyMobilityリスト_モジュールセンター_POSITION_Z
    public float mobility_childPartsList_moduleCenter_position_Z { get; private set; }
    //!<MyMobilityリスト_モジュールロール_X
    public float mobility_childPartsList_moduleLeap_rotation_X { get; private set; }
    //!<MyMobilityリスト_モジュールロール_Y
    public float mobility_childPartsList_moduleLeap_rotation_Y { get; private set; }
    //!<MyMobilityリスト_モジュールロール_Z
    public float mobility_childPartsList_moduleLeap_rotation_Z { get; private set; }
    //!<MyMobilityリスト_モジュールロールZ_X
    public float mobility_childPartsList_moduleRoll_rotation_X { get; private set; }
    //!<MyMobilityリスト_モジュールロールZ_Y
    public float mobility_childPartsList_moduleRoll_rotation_Y { get; private set; }
    //!<MyMobilityリスト_モジュールロールZ_Z
    public float mobility_childPartsList_moduleRoll_rotation_Z { get; private set; }
    //!<MyMobilityリスト_親モジュールルール_ID
    public int mobility_childPartsList_parentModule_Id { get; private set; }
    //!<MyMobilityリスト_パーツ名
    public string mobility_childPartsList_jointChildParts_Name { get; private set; }

    /// <summary>
    /// Copies values out of item by fixed keys, with one independent lookup per property, so the
    /// assignments can be reordered without changing the result. Calling it again overwrites each
    /// assigned property with values from the new dictionary.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // With a null item nothing is touched. A fresh object keeps its defaults (0, 0f and null
        // strings), and a reused one keeps the values from its previous call.
        if (item != null)
        {
            // Strings come through GetStringForKey, ints through GetIntegerForKey and floats
            // through GetFloatForKey. What each returns for a missing key or a mismatched type is
            // decided in JsonObject, not here.
            mobility_childPartsList_Parts_Type = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARTS_TYPE);
            mobility_childPartsList_Module_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_ID);
            // The child part id is read as a string, unlike the int parent part id on the next
            // line, so the two cannot be compared directly without a conversion.
            mobility_childPartsList_childParts_Id = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ID);
            mobility_childPartsList_parentParts_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTS_ID);
            // The parent joint number and the child joint number come from two distinct keys, and
            // each must stay paired with its own property.
            mobility_childPartsList_parentPartsJoint_No = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTSJOINT_NO);
            mobility_childPartsList_childPartsJoint_No = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTSJOINT_NO);
            mobility_childPartsList_parentParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTS_NAME);
            mobility_childPartsList_childParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_NAME);
            // The color is kept as an int code; turning it into an actual color is left to the
            // caller.
            mobility_childPartsList_childParts_Color = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_COLOR);
            // The childRoll_rotation triple is filled from the CHILDOBJ_POSITION keys, so property
            // names and key names differ here. Any rename on either side has to keep this pairing.
            mobility_childPartsList_childRoll_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_X);
            mobility_childPartsList_childRoll_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Y);
            mobility_childPartsList_childRoll_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Z);
            // Each axis of childLeap_rotation uses its own CHILDLEAP_ROTATION key.
            mobility_childPartsList_childLeap_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_X);
            mobility_childPartsList_childLeap_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Y);
            mobility_childPartsList_childLeap_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Z);
            // The next nine lines read the childParts position, rotation and scale triples from
            // matching CHILDPARTS keys, three floats per group in X, Y, Z order.
            mobility_childPartsList_childParts_position_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_X);
            mobility_childPartsList_childParts_position_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Y);
            mobility_childPartsList_childParts_position_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Z);
            mobility_childPartsList_childParts_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_X);
            mobility_childPartsList_childParts_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Y);
            mobility_childPartsList_childParts_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Z);
            mobility_childPartsList_childParts_scale_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_X);
            mobility_childPartsList_childParts_scale_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Y);
            mobility_childPartsList_childParts_scale_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Z);
            // Module scale, module center, moduleLeap and moduleRoll follow as four more X, Y, Z
            // triples. The center keys are named MODULECENTER_X and so on, with no POSITION part,
            // even though they fill the moduleCenter_position properties.
            mobility_childPartsList_module_scale_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_X);
            mobility_childPartsList_module_scale_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Y);
            mobility_childPartsList_module_scale_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Z);
            mobility_childPartsList_moduleCenter_position_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_X);
            mobility_childPartsList_moduleCenter_position_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_Y);
            mobility_childPartsList_moduleCenter_position_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_Z);
            mobility_childPartsList_moduleLeap_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_X);
            mobility_childPartsList_moduleLeap_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_Y);
            mobility_childPartsList_moduleLeap_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_Z);
            mobility_childPartsList_moduleRoll_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_X);
            mobility_childPartsList_moduleRoll_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_Y);
            mobility_childPartsList_moduleRoll_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_Z);
            // The parent module id is an int read from its own key, separate from the module id
            // read near the top.
            mobility_childPartsList_parentModule_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTMODULE_ID);
            // The joint child part name is a second name string, read from the
            // JOINTCHILDPARTS_NAME key and kept apart from childParts_Name.
            mobility_childPartsList_jointChildParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_JOINTCHILDPARTS_NAME);

        }
    }

    /// <summary>
    /// Required by Model; this model builds no dictionary.
    /// </summary>
    public override Dictionary<string, object> Serialize()
    {
        // Callers get null, so any code that expects a dictionary back must check for it.
        return null;
    }
}
