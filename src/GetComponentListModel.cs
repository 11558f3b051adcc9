/*
 * Holds nine float tuning values for a component, each read from one flat dictionary through
 * JsonObject.GetFloatForKey. GetComponentModel owns one instance and passes it the nested
 * parameter object, so this class never sees the outer component fields.
 */
using System.Collections.Generic;

public class GetComponentListModel: Model
{
	public GetComponentListModel()
	{
	}

	public float _component_Parameter_Mass{get; private set;}
	public float _component_Parameter_Force{get; private set;}
	public float _component_Parameter_Bounce{get; private set;}
	public float _component_Parameter_FloatForce{get; private set;}
	public float _component_Parameter_ElasticitySpeed{get; private set;}
	public float _component_Parameter_FloatBounce{get; private set;}
	public float _component_Parameter_FloatFriction{get; private set;}
	public float _component_Parameter_Friction{get; private set;}
	public float _component_Parameter_RotationSpeed{get; private set;}

	#region implemented abstract members of Model
	/// <summary>
	/// Each key is read on its own: an absent key yields 0f, an integer 2 becomes 2f, and a numeric
	/// string is parsed by Convert.ToSingle, which throws FormatException for non-numeric text. A
	/// null dictionary, which the parent passes when it has no parameter object, leaves all nine
	/// values as they were.
	/// </summary>
	public override void DeSerialize (Dictionary<string, object> item)
	{
		if (item != null) {
			_component_Parameter_Mass = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_MASS);
			_component_Parameter_Force = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_FORCE);
			_component_Parameter_Bounce = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_BOUNCE);
			_component_Parameter_FloatForce = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_FLOATFORCE);
			_component_Parameter_ElasticitySpeed = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_ELASTICITYSPEED);
			_component_Parameter_FloatBounce = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_FLOATBOUNCE);
			_component_Parameter_FloatFriction = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_FLOATFRICTION);
			_component_Parameter_Friction = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_FRICTION);
			_component_Parameter_RotationSpeed = JsonObject.GetFloatForKey(item, DefsJsonKey.ComponentMobId.COMPONENT_ROTATIONSPEED);
		}
	}

	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
