/*
 * Flattens one child-part entry of a nearmob into read-only properties. DeSerialize pulls each
 * value straight from the top level of the given dictionary by a key from DefsJsonKey.Nearmob, so
 * the caller hands in a single list element, not the whole response. The entry links a child part
 * to a parent part by ids and joint numbers. It also carries per-axis position, rotation and scale
 * values for the part and for its module, stored as separate X, Y and Z floats rather than Unity
 * vectors. Serialize returns null, so the model is read-only.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only DeSerialize assigns these properties, because every setter is private; a fresh instance
/// holds 0, 0f and null until it runs.
/// </summary>
public class GetNearmobChildPartsListModel:Model
{
	public GetNearmobChildPartsListModel()
	{
	}

	/// <summary>
	/// The child part id is kept as a string while the parent part id is an int, so comparing the
	/// two needs a conversion.
	/// </summary>
	public string nearmob_childPartsList_childParts_Id { get; private set; }
	/// <summary>
	/// The parent part id and both joint numbers below are read with GetIntegerForKey, so whatever
	/// that helper yields for a missing or non-numeric value ends up here.
	/// </summary>
	public int nearmob_childPartsList_parentParts_Id { get; private set; }
	public int nearmob_childPartsList_parentPartsJoint_No { get; private set; }
	public int nearmob_childPartsList_childPartsJoint_No { get; private set; }
	public string nearmob_childPartsList_parentParts_Name { get; private set; }
	public string nearmob_childPartsList_childParts_Name { get; private set; }
	/// <summary>
	/// Color is a plain integer code, not a Unity Color; this class does no conversion.
	/// </summary>
	public int nearmob_childPartsList_childParts_Color { get; private set; }
	/// <summary>
	/// Each X, Y, Z triple from here on is three separate floats, so building a Vector3 means
	/// taking all three from the same group, e.g. new Vector3(childParts_position_X,
	/// childParts_position_Y, childParts_position_Z).
	/// </summary>
	public float nearmob_childPartsList_childLeap_rotation_X { get; private set; }
	public float nearmob_childPartsList_childLeap_rotation_Y { get; private set; }
	public float nearmob_childPartsList_childLeap_rotation_Z { get; private set; }
	public float nearmob_childPartsList_childRoll_rotation_X { get; private set; }
	public float nearmob_childPartsList_childRoll_rotation_Y { get; private set; }
	public float nearmob_childPartsList_childRoll_rotation_Z { get; private set; }
	public float nearmob_childPartsList_childParts_position_X { get; private set; }
	public float nearmob_childPartsList_childParts_position_Y { get; private set; }
	public float nearmob_childPartsList_childParts_position_Z { get; private set; }
	public float nearmob_childPartsList_childParts_rotation_X { get; private set; }
	public float nearmob_childPartsList_childParts_rotation_Y { get; private set; }
	public float nearmob_childPartsList_childParts_rotation_Z { get; private set; }
	public float nearmob_childPartsList_childParts_scale_X { get; private set; }
	public float nearmob_childPartsList_childParts_scale_Y { get; private set; }
	public float nearmob_childPartsList_childParts_scale_Z { get; private set; }
	/// <summary>
	/// The module_ groups (scale, center, leap, roll) are read independently of the childParts_
	/// groups, so a part and its module can carry different scales.
	/// </summary>
	public float nearmob_childPartsList_module_scale_X { get; private set; }
	public float nearmob_childPartsList_module_scale_Y { get; private set; }
	public float nearmob_childPartsList_module_scale_Z { get; private set; }
	public float nearmob_childPartsList_module_Center_X { get; private set; }
	public float nearmob_childPartsList_module_Center_Y { get; private set; }
	public float nearmob_childPartsList_module_Center_Z { get; private set; }
	public float nearmob_childPartsList_module_leap_X { get; private set; }
	public float nearmob_childPartsList_module_leap_Y { get; private set; }
	public float nearmob_childPartsList_module_leap_Z { get; private set; }
	public float nearmob_childPartsList_module_Roll_X { get; private set; }
	public float nearmob_childPartsList_module_Roll_Y { get; private set; }
	public float nearmob_childPartsList_module_Roll_Z { get; private set; }
	/// <summary>
	/// Part type is a string, unlike the integer ids next to it, so any matching on it is done as
	/// text.
	/// </summary>
	public string nearmob_childPartsList_partsType { get; private set; }
	/// <summary>
	/// Module id and parent module id are both plain ints read from the same flat entry; this class
	/// does not check that the parent module exists.
	/// </summary>
	public int nearmob_childPartsList_module_Id { get; private set; }
	public int nearmob_childPartsList_parentModule_Id { get; private set; }
	public string nearmob_childPartsList_jointChildParts_Name { get; private set; }

	/// <summary>
	/// Reads every field in one pass when item is non-null. With null it does nothing and leaves
	/// all properties as they were, so reusing an instance with null input keeps stale values. No
	/// field depends on another, so the order of the assignments carries no meaning.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			// Each line maps one property to one key, and the getter used (string, integer or
			// float) fixes the property's type. Changing a key's JSON type therefore means
			// changing the getter here too.
			nearmob_childPartsList_childParts_Id = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_ID);
			nearmob_childPartsList_parentParts_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_PARENTPARTS_ID);
			nearmob_childPartsList_parentPartsJoint_No = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_PARENTPARTSJOINT_NO);
			nearmob_childPartsList_childPartsJoint_No = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTSJOINT_NO);
			nearmob_childPartsList_parentParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_PARENTPARTS_NAME);
			nearmob_childPartsList_childParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_NAME);
			nearmob_childPartsList_childParts_Color = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_COLOR);
			// The 27 float values below are read one axis at a time with GetFloatForKey, each from
			// its own key.
			nearmob_childPartsList_childLeap_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_X);
			nearmob_childPartsList_childLeap_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Y);
			nearmob_childPartsList_childLeap_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Z);
			nearmob_childPartsList_childRoll_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_X);
			nearmob_childPartsList_childRoll_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Y);
			nearmob_childPartsList_childRoll_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Z);
			nearmob_childPartsList_childParts_position_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_X);
			nearmob_childPartsList_childParts_position_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Y);
			nearmob_childPartsList_childParts_position_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Z);
			nearmob_childPartsList_childParts_rotation_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_X);
			nearmob_childPartsList_childParts_rotation_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Y);
			nearmob_childPartsList_childParts_rotation_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Z);
			nearmob_childPartsList_childParts_scale_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_X);
			nearmob_childPartsList_childParts_scale_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Y);
			nearmob_childPartsList_childParts_scale_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Z);
			nearmob_childPartsList_module_scale_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULE_SCALE_X);
			nearmob_childPartsList_module_scale_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Y);
			nearmob_childPartsList_module_scale_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Z);
			nearmob_childPartsList_module_Center_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULECENTER_X);
			nearmob_childPartsList_module_Center_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULECENTER_Y);
			nearmob_childPartsList_module_Center_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULECENTER_Z);
			nearmob_childPartsList_module_leap_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULELEAP_X);
			nearmob_childPartsList_module_leap_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULELEAP_Y);
			nearmob_childPartsList_module_leap_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULELEAP_Z);
			nearmob_childPartsList_module_Roll_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULEROLL_X);
			nearmob_childPartsList_module_Roll_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULEROLL_Y);
			nearmob_childPartsList_module_Roll_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULEROLL_Z);
			// The last four reads pick up the type string, the two module ids and the joint child
			// part name, independent of the transform values above.
			nearmob_childPartsList_partsType = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_PARTSTYPE);
			nearmob_childPartsList_module_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_MODULE_ID);
			nearmob_childPartsList_parentModule_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_PARENTMODULE_ID);
			nearmob_childPartsList_jointChildParts_Name = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST_JOINTCHILDPARTS_NAME);
		}
	}

	/// <summary>
	/// Callers that gather dictionaries from models must cope with a null result from this type.
	/// </summary>
	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
