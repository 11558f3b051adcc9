/*
 * Deserializes a full mobility record from the nested item-info object of a response: base and
 * core-part fields, the creator, a reaction summary, and five typed lists plus a raw prized list.
 * Every call rebuilds each typed list by fetching an array with GetListJsonDicForKey and passing
 * each element dictionary to a new element model's DeSerialize. The element classes parse deeper
 * arrays such as motion data and pose keys in turn. Scalar keys come from both the Mobility and
 * MyMobility key groups of DefsJsonKey.
 */
using System.Collections.Generic;

public class GetMobilityModel: Model
{
	/// <summary>
	/// Public and initialized empty, so readers see a list before any DeSerialize; after a call
	/// with an info object it holds the raw array elements, not typed models.
	/// </summary>
	public List<object> mobility_prized_list = new List<object>();
	public GetMobilityModel()
	{
	}

	public int mobility_Mobility_Id{get; private set;}
	public string mobility_date{get; private set;}
	public string mobility_name{get; private set;}
	public string mobility_situation{get; private set;}
	public string mobility_description{get; private set;}
	public int mobility_parent_Id{get; private set;}
	public int mobility_coreParts_Id{get; private set;}
	public int mobility_coreParts_Color{get; private set;}
	public float mobility_corePartsScale_X{get; private set;}
	public float mobility_corePartsScale_Y{get; private set;}
	public float mobility_corePartsScale_Z{get; private set;}
	public string mobility_coreParts_Name{get; private set;}
	public int mobility_createdUser_Id{get; private set;}
	public string mobility_createdUser_Name{get; private set;}
	public string mobility_createdUser_Rank{get; private set;}
	public int mobility_reaction_allcount{get; private set;}
	public List<GetMobilityItemsReactionItemsList> _mobility_reaction_items_list{private set; get;}
	public List<GetMobilityEncountList> _mobility_encount_list{private set; get;}
	public List<GetMobilityRegisterdMotionList> _mobility_registerMotion_list{private set; get;}
	public List<GetMobilityRecordedMotionList> _mobility_recordedMotion_list{private set; get;}
	public List<GetMobilityChildPartsListModel> _mobility_childParts_list{private set; get;}

	#region implemented abstract members of Model

	/// <summary>
	/// Only the object under ITEMDATA_INFO is read; keys at the outer level are ignored.
	/// </summary>
	public override void DeSerialize (Dictionary<string, object> item)
	{
		if(item != null)
		{
			var items = new Dictionary<string, object> ();
			items = JsonObject.GetJsonDicForKey (item, DefsJsonKey.ItemData.ITEMDATA_INFO);
			// When the info object is missing nothing is assigned, so on a fresh instance the five
			// typed lists stay null while the prized list stays empty.
			if (items != null) {
				
				var reaction = new Dictionary<string, object> ();

				// mobility base
				mobility_Mobility_Id = JsonObject.GetIntegerForKey (items, DefsJsonKey.Mobility.MOBILITY_MOBILITY_ID);
				mobility_date = JsonObject.GetStringForKey (items, DefsJsonKey.Mobility.MOBILITY_DATE);
				mobility_name = JsonObject.GetStringForKey (items, DefsJsonKey.Mobility.MOBILITY_NAME);
				mobility_situation = JsonObject.GetStringForKey (items, DefsJsonKey.Mobility.MOBILITY_SITUATION);
				mobility_coreParts_Color = JsonObject.GetIntegerForKey (items, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_COLOR);
				mobility_corePartsScale_X = JsonObject.GetFloatForKey (items, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_SCALE_X);
				mobility_corePartsScale_Y = JsonObject.GetFloatForKey (items, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_SCALE_Y);
				mobility_corePartsScale_Z = JsonObject.GetFloatForKey (items, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_SCALE_Z);
				mobility_coreParts_Name = JsonObject.GetStringForKey (items, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_NAME);
				mobility_description = JsonObject.GetStringForKey (items, DefsJsonKey.Mobility.MOBILITY_DESCRIPTION);
				mobility_parent_Id = JsonObject.GetIntegerForKey (items, DefsJsonKey.Mobility.MOBILITY_PARENT_ID);
				mobility_coreParts_Id = JsonObject.GetIntegerForKey (items, DefsJsonKey.Mobility.MOBILITY_COREPARTS_ID);
				mobility_createdUser_Id = JsonObject.GetIntegerForKey (items, DefsJsonKey.Mobility.MOBILITY_CREATEDUSER_ID);
				mobility_createdUser_Name = JsonObject.GetStringForKey (items, DefsJsonKey.Mobility.MOBILITY_CREATEDUSER_NAME);
				mobility_createdUser_Rank = JsonObject.GetStringForKey (items, DefsJsonKey.Mobility.MOBILITY_CREATEDUSER_RANK);

				// reaction
				reaction = JsonObject.GetJsonDicForKey (items, DefsJsonKey.Mobility.MOBILITY_REACTION);
				// Without a reaction object the all-count and the reaction items list keep their
				// previous values, null for the list on a new instance, even though the other
				// lists are rebuilt.
				if (reaction != null) {
					mobility_reaction_allcount = JsonObject.GetIntegerForKey (reaction, DefsJsonKey.Mobility.MOBILITY_REACTION_ALLCOUNT);
					_mobility_reaction_items_list = new List<GetMobilityItemsReactionItemsList> ();
					List<Dictionary<string, object>> tempList = JsonObject.GetListJsonDicForKey (reaction, DefsJsonKey.ItemData.ITEMS_INFO);
					for (int i = 0; i < tempList.Count; i++) {
						var data = new GetMobilityItemsReactionItemsList ();
						data.DeSerialize (tempList [i]);	
						_mobility_reaction_items_list.Add (data);
					}
				}
				// prized_list
				object prizedValue;
				// Falls back to a new empty list when the key is absent or its value is not a
				// List<object>, so this field is never null once the info object has been read.
				mobility_prized_list = (items.TryGetValue(DefsJsonKey.Mobility.MOBILITY_PRIZEDLIST, out prizedValue) ? prizedValue as List<object> : null) ?? new List<object>();

				// encount_list
				_mobility_encount_list = new List<GetMobilityEncountList>();
				// This reads the encounter array; an absent key or a non-array value gives zero
				// iterations and an empty list, and every element, null ones included, yields one
				// GetMobilityEncountList.
				List<Dictionary<string, object>> prizedList = JsonObject.GetListJsonDicForKey(items, DefsJsonKey.Mobility.MOBILITY_ENCOUNTLIST);
				for(int i = 0; i < prizedList.Count; i++){
					var data = new GetMobilityEncountList();
					data.DeSerialize(prizedList[i]);	
					_mobility_encount_list.Add(data);
				}

				// registerMotion_list
				_mobility_registerMotion_list = new List<GetMobilityRegisterdMotionList>();
				// Each registered motion carries its own motion-data array, which
				// GetMobilityRegisterdMotionList parses in turn, down to the pose keys.
				List<Dictionary<string, object>> registerMotion_list = JsonObject.GetListJsonDicForKey(items, DefsJsonKey.Mobility.MOBILITY_REGISTERMOTIONLIST);
				for(int i = 0; i < registerMotion_list.Count; i++){
					var temp = new GetMobilityRegisterdMotionList();
					temp.DeSerialize(registerMotion_list[i]);	
					_mobility_registerMotion_list.Add(temp);
				}

				// recordedMotion_list
				_mobility_recordedMotion_list = new List<GetMobilityRecordedMotionList>();
				// Follows the same pattern as the registered motions: one element model per array
				// item, in array order.
				List<Dictionary<string, object>> recordedMotion_list = JsonObject.GetListJsonDicForKey(items, DefsJsonKey.Mobility.MOBILITY_RECORDEDMOTIONLIST);
				for(int i = 0; i < recordedMotion_list.Count; i++){
					var temp = new GetMobilityRecordedMotionList();
					temp.DeSerialize(recordedMotion_list[i]);	
					_mobility_recordedMotion_list.Add(temp);
				}

				// childParts_list
				_mobility_childParts_list = new List<GetMobilityChildPartsListModel>();
				// Child parts follow the same pattern; list order matches array order, so indexes
				// line up with the response.
				List<Dictionary<string, object>> item_list = JsonObject.GetListJsonDicForKey(items, DefsJsonKey.Mobility.MOBILITY_CHILDPARTSLIST);
				for(int i = 0; i < item_list.Count; i++){
					var data = new GetMobilityChildPartsListModel();
					data.DeSerialize(item_list[i]);	
					_mobility_childParts_list.Add(data);
				}
			}
		}
	}
	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
	#endregion
}
