/*
 * Parses the parts catalogue: GetPartsModel walks the array under ITEMS_INFO and builds one
 * GetPartsList per element, in array order. Each GetPartsList reads id, name, description and
 * category from the element itself, then nine float parameters from an object nested under
 * PARTS_PARAMETER_INFO. GetPartsParameter reads those same nine keys but expects to be handed the
 * nested object directly. All three types return null from Serialize.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetPartsModel : Model {

	//初期化
	public GetPartsModel ()
	{

	}

	//パーツモデルから抜き出したリスト
	public List<GetPartsList> _parts__list  { get; private set; }

	//パースデータは型に依存
	public override void DeSerialize(Dictionary<string, object> item)
	{	
		if (item != null) 
		{	
			// Replaced on every non-null call, so repeated parsing never mixes old and new parts.
			_parts__list = new List<GetPartsList> ();
			List<Dictionary<string,object>> parts_list = JsonObject.GetListJsonDicForKey (item,DefsJsonKey.ItemData.ITEMS_INFO);
			// Index i in _parts__list matches element i of the JSON array, so position in the list
			// follows the response.
			for (int i = 0; i < parts_list.Count; i++) 
			{
				GetPartsList Parts_List = new GetPartsList ();
				Parts_List.DeSerialize (parts_list[i]);
				_parts__list.Add (Parts_List);
			}
		}
	}

	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
}

public class GetPartsList : Model
{

	public GetPartsList()
	{
	}

	/// <summary>
	/// Category is held as a string here, while the category list model uses an integer id, so the
	/// two cannot be compared directly without a conversion.
	/// </summary>
	public int    parts_Id{ get; private set; }	
	public string parts_name{ get; private set; }
	public string parts_description{ get; private set; }
	public string parts_category{ get; private set; }
	/// <summary>
	/// When the part has no parameter object, these nine floats stay 0 on a fresh instance, and
	/// that 0 looks the same as a real 0 in the data.
	/// </summary>
	public float  parts_parameter_mass{ get; private set; }
	public float  parts_parameter_force{ get; private set; }
	public float  parts_parameter_bounce{ get; private set; }
	public float  parts_parameter_floatForce{ get; private set; }
	public float  parts_parameter_floatBounce{ get; private set; }
	public float  parts_parameter_floatFriction{ get; private set; }
	public float  parts_parameter_friction{ get; private set; }
	public float  parts_parameter_elasticitySpeed{ get; private set; }
	public float  parts_parameter_rotationSpeed{ get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			Dictionary<string,object> parts_parameter = new Dictionary<string, object> ();

			// The four top-level fields are read before the nested object is fetched, so they are
			// set even when the parameters are absent.
			parts_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.PartsType.PARTS_ID);
			parts_name = JsonObject.GetStringForKey(item, DefsJsonKey.PartsType.PARTS_NAME);
			parts_description = JsonObject.GetStringForKey(item, DefsJsonKey.PartsType.PARTS_DESCRIPTION);
			parts_category = JsonObject.GetStringForKey(item, DefsJsonKey.PartsType.PARTS_CATEGORY);


			parts_parameter = JsonObject.GetJsonDicForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_INFO);

			// Guards the nested reads: without a parameter object the nine floats keep their
			// previous values.
			if (parts_parameter != null)
			{

				parts_parameter_mass = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_MASS);
				parts_parameter_force = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_FORCE);
				parts_parameter_bounce = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_BOUNCE);
				parts_parameter_floatForce = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_FLOATFORCE);
				parts_parameter_floatBounce = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_FLOATBOUNCE);
				parts_parameter_floatFriction = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_FLOATFRICTION);
				parts_parameter_friction = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_FRICTION);
				parts_parameter_elasticitySpeed = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_ELASTICITYSPEED);
				parts_parameter_rotationSpeed = JsonObject.GetFloatForKey (parts_parameter, DefsJsonKey.PartsType.PARTS_PARAMETER_ROTATIONSPEED);
			}
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}


/// <summary>
/// Holds the same nine values as GetPartsList, but DeSerialize reads them from the top level of the
/// dictionary it receives. It must therefore be given the PARTS_PARAMETER_INFO object, not the
/// whole part entry.
/// </summary>
public class GetPartsParameter : Model
{
	public GetPartsParameter()
	{
	}

	public float  parts_parameter_mass{ get; private set; }
	public float  parts_parameter_force{ get; private set; }
	public float  parts_parameter_bounce{ get; private set; }
	public float  parts_parameter_floatForce{ get; private set; }
	public float  parts_parameter_floatBounce{ get; private set; }
	public float  parts_parameter_floatFriction{ get; private set; }
	public float  parts_parameter_friction{ get; private set; }
	public float  parts_parameter_elasticitySpeed{ get; private set; }
	public float  parts_parameter_rotationSpeed{ get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			parts_parameter_mass = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_MASS);
			parts_parameter_force = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_FORCE);
			parts_parameter_bounce = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_BOUNCE);
			parts_parameter_floatForce = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_FLOATFORCE);
			parts_parameter_floatBounce = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_FLOATBOUNCE);
			parts_parameter_floatFriction = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_FLOATFRICTION);
			parts_parameter_friction = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_FRICTION);
			parts_parameter_elasticitySpeed = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_ELASTICITYSPEED);
			parts_parameter_rotationSpeed = JsonObject.GetFloatForKey (item, DefsJsonKey.PartsType.PARTS_PARAMETER_ROTATIONSPEED);
		}
	}

	public override Dictionary<string, object> Serialize() 
	{
		return null;
	}
}
