/*
 * Reads a component's id, name, description and category from the outer dictionary, then hands the
 * nested parameter dictionary to its own GetComponentListModel, so the float parameters live one
 * level down.
 */
using System.Collections.Generic;

public class GetComponentModel: Model
{
	/// <summary>
	/// Created with the model and reused on every DeSerialize, never replaced.
	/// </summary>
	public GetComponentListModel _parameter_list = new GetComponentListModel ();

	public GetComponentModel()
	{
	}

	public int _component_Id{get; private set;}
	public string _component_Name{get; private set;}
	public string _component_Description{get; private set;}
	public int _component_Category_Id{get; private set;}

	#region implemented abstract members of Model
	public override void DeSerialize (Dictionary<string, object> item)
	{
		if (item != null) {
			_component_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_ID);
			_component_Name = JsonObject.GetStringForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_NAME);
			_component_Description = JsonObject.GetStringForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_DESCRIPTION);
			_component_Category_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_CATEGORY);

			// If the key is absent or holds no object this is null, and the child then keeps its
			// earlier values.
			Dictionary<string, object> parameter_list = JsonObject.GetJsonDicForKey(item, DefsJsonKey.ComponentParameter.PARAMETER_INFO);
			_parameter_list.DeSerialize(parameter_list); 
		}
	}

	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
