/*
 * Holds one child part of a mobility, read from a single JSON dictionary. It stores the ids and
 * names of the part and its parent, the joint numbers that link them, a colour value, and X, Y, Z
 * triples for the part's position, rotation and scale and for its module's scale, centre and
 * rotations. All setters are private, so DeSerialize is the only writer. It copies each value out
 * through the JsonObject helpers, using key constants from DefsJsonKey.MyMobility. Each axis is a
 * separate float property rather than a vector.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from Model and overrides DeSerialize and Serialize. Until DeSerialize runs with a
/// non-null dictionary, every number on a new instance is 0 and every string is null.
/// </summary>
public class GetMyMobilityChildPartsListModel : Model
{
    //レスポンスデータ
    public int myMobility_childPartsList_module_Id { get; private set;}
    /// <summary>
    /// Kept as the raw string from the response. Nothing here checks it against a fixed set of
    /// values.
    /// </summary>
    public string myMobility_childPartsList_parts_Type { get; private set;}
    public string myMobility_childPartsList_childParts_Id { get; private set;}
    /// <summary>
    /// With the two joint numbers below, this records which parent part the child hangs from and
    /// which joint is used on each side. The values are stored as given, and nothing checks that
    /// the parent exists.
    /// </summary>
    public int myMobility_childPartsList_parentParts_Id { get; private set;}
    public int myMobility_childPartsList_parentPartsJoint_No { get; private set;}
    public int myMobility_childPartsList_childPartsJoint_No { get; private set;}
    public string myMobility_childPartsList_parentParts_Name { get; private set;}
    public string myMobility_childPartsList_childParts_Name { get; private set;}
    /// <summary>
    /// Colour stays the integer sent in the response and is not turned into a Unity Color here.
    /// </summary>
    public int myMobility_childPartsList_childParts_Color { get; private set;}
    public float myMobility_childPartsList_childRoll_rotation_X { get; private set;}
    public float myMobility_childPartsList_childRoll_rotation_Y { get; private set;}
    public float myMobility_childPartsList_childRoll_rotation_Z { get; private set;}
    public float myMobility_childPartsList_childDriller_rotation_X { get; private set;}
    public float myMobility_childPartsList_childDriller_rotation_Y { get; private set;}
    public float myMobility_childPartsList_childDriller_rotation_Z { get; private set;}
    public float myMobility_childPartsList_childLeap_rotation_X { get; private set;}
    public float myMobility_childPartsList_childLeap_rotation_Y { get; private set;}
    public float myMobility_childPartsList_childLeap_rotation_Z { get; private set;}
    /// <summary>
    /// The part's own position, rotation and scale follow as three X, Y, Z triples, each axis read
    /// from its own key.
    /// </summary>
    public float myMobility_childPartsList_childParts_position_X { get; private set;}
    public float myMobility_childPartsList_childParts_position_Y { get; private set;}
    public float myMobility_childPartsList_childParts_position_Z { get; private set;}
    public float myMobility_childPartsList_childParts_rotation_X { get; private set;}
    public float myMobility_childPartsList_childParts_rotation_Y { get; private set;}
    public float myMobility_childPartsList_childParts_rotation_Z { get; private set;}
    public float myMobility_childPartsList_childParts_scale_X { get; private set;}
    public float myMobility_childPartsList_childParts_scale_Y { get; private set;}
    public float myMobility_childPartsList_childParts_scale_Z { get; private set;}
    /// <summary>
    /// Module-level scale, centre position and the two rotation triples are stored on each child
    /// row next to the part's own values.
    /// </summary>
    public float myMobility_childPartsList_module_scale_X { get; private set;}
    public float myMobility_childPartsList_module_scale_Y { get; private set;}
    public float myMobility_childPartsList_module_scale_Z { get; private set;}
    public float myMobility_childPartsList_moduleCenter_position_X { get; private set;}
    public float myMobility_childPartsList_moduleCenter_position_Y { get; private set;}
    public float myMobility_childPartsList_moduleCenter_position_Z { get; private set;}
    public float myMobility_childPartsList_moduleLeap_rotation_X { get; private set;}
    public float myMobility_childPartsList_moduleLeap_rotation_Y { get; private set;}
    public float myMobility_childPartsList_moduleLeap_rotation_Z { get; private set;}
    public float myMobility_childPartsList_moduleRoll_rotation_X { get; private set;}
    public float myMobility_childPartsList_moduleRoll_rotation_Y { get; private set;}
    public float myMobility_childPartsList_moduleRoll_rotation_Z { get; private set;}
    /// <summary>
    /// Read as an integer, like module_Id, so the two can be compared without conversion.
    /// </summary>
    public int myMobility_childPartsList_parentModule_Id { get; private set;}


    //コンストラクタ
    public GetMyMobilityChildPartsListModel()
    {

    }

    /// <summary>
    /// Reads every value from item in one pass. A null item assigns nothing, so a fresh instance
    /// keeps 0, 0f and null, and a reused instance keeps the values of its last call. A second call
    /// with another dictionary overwrites every property this method assigns.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {

        // One null check guards the whole block, so there is never a partial read from a null
        // dictionary.
        if (item != null)
		{
            //myMobility_childPartsList_module
            myMobility_childPartsList_module_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_ID);

            //myMobility_childPartsList
            myMobility_childPartsList_parts_Type = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARTS_TYPE);
            // The child part id is read as a string while the parent part id below is read as an
            // integer, so comparing one with the other needs a conversion on one side.
            myMobility_childPartsList_childParts_Id = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ID);
            myMobility_childPartsList_parentParts_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTS_ID);
            // The parent-side joint number is read before the child-side one. Both are plain
            // integers with no range check here.
            myMobility_childPartsList_parentPartsJoint_No = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTSJOINT_NO);
            myMobility_childPartsList_childPartsJoint_No = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTSJOINT_NO);
            myMobility_childPartsList_parentParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTS_NAME);
            myMobility_childPartsList_childParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_NAME);
            // The colour is read with the integer helper, matching the int property.
            myMobility_childPartsList_childParts_Color = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_COLOR);
            myMobility_childPartsList_childRoll_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_X);
            myMobility_childPartsList_childRoll_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Y);
            myMobility_childPartsList_childRoll_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Z);
            // The childLeap rotation triple, X then Y then Z, each from its own key.
            myMobility_childPartsList_childLeap_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_X);
            myMobility_childPartsList_childLeap_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Y);
            myMobility_childPartsList_childLeap_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Z);
            // Part position, then rotation, then scale are read axis by axis. For example, the
            // three scale keys fill childParts_scale_X, _Y and _Z.
            myMobility_childPartsList_childParts_position_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_X);
            myMobility_childPartsList_childParts_position_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Y);
            myMobility_childPartsList_childParts_position_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Z);
            myMobility_childPartsList_childParts_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_X);
            myMobility_childPartsList_childParts_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Y);
            myMobility_childPartsList_childParts_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Z);
            myMobility_childPartsList_childParts_scale_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_X);
            myMobility_childPartsList_childParts_scale_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Y);
            myMobility_childPartsList_childParts_scale_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Z);
            // Module scale comes from MODULE_SCALE keys, separate from the part's own scale keys
            // above.
            myMobility_childPartsList_module_scale_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_X);
            myMobility_childPartsList_module_scale_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Y);
            myMobility_childPartsList_module_scale_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Z);
            // The module centre position is read from the three MODULECENTER keys.
            myMobility_childPartsList_moduleCenter_position_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_X);
            myMobility_childPartsList_moduleCenter_position_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_Y);
            myMobility_childPartsList_moduleCenter_position_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_Z);
            // The moduleLeap and moduleRoll triples come from the MODULELEAP and MODULEROLL keys
            // respectively.
            myMobility_childPartsList_moduleLeap_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_X);
            myMobility_childPartsList_moduleLeap_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_Y);
            myMobility_childPartsList_moduleLeap_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_Z);
            myMobility_childPartsList_moduleRoll_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_X);
            myMobility_childPartsList_moduleRoll_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_Y);
            myMobility_childPartsList_moduleRoll_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_Z);
            // The parent module id is read last with the integer helper.
            myMobility_childPartsList_parentModule_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTMODULE_ID);

        }
    }

    public override Dictionary<string, object> Serialize()
    {

        return null;
    }

}
