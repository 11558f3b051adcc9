/*
 * Converts one parsed JSON dictionary describing a champion mobility into a read-only tree of
 * model objects. ChampionMobilityModel.DeSerialize reads its own scalar values through the typed
 * JsonObject getters, keyed by DefsJsonKey.Champion constants. It then passes each nested
 * dictionary, or each element of each nested array, to the DeSerialize of a newly constructed
 * child model. Parsing therefore runs top-down: the reaction summary into reaction entries,
 * registered motions into motion data into pose keys, recorded motions into timed motion entries,
 * and the encounter and child-part lists alongside them. Every property has a private setter, so
 * the shown code fills them only from inside DeSerialize.
 */
using System.Collections.Generic;

/// <summary>
/// Root of the tree. It holds the mobility's identity, text, copy counter, core-part appearance and
/// creator id, plus one reaction summary and ordered child lists. A new instance holds 0, 0f and
/// null everywhere until DeSerialize runs with a non-null dictionary.
/// </summary>
public class ChampionMobilityModel : Model {
	public int champion_mobility_id{get;private set;}
	/// <summary>
	/// The date stays the raw string from the JSON; nothing here parses it into a date type or
	/// checks its format.
	/// </summary>
	public string champion_mobility_date{ get; private set; }
	public string champion_mobility_name{ get; private set; }
	public string champion_mobility_situation{ get; private set; }
	public string champion_mobility_description{ get; private set; }
	public int champion_mobility_copied_count{ get; private set; }
    /// <summary>
    /// Stored exactly as read; no lookup or check against any other mobility happens in this class.
    /// </summary>
    public int champion_mobility_parent_id { get; private set; }
    public int champion_mobility_core_parts_id { get; private set; }
    public int champion_mobility_core_parts_color { get; private set; }
    /// <summary>
    /// The core-part scale arrives as three independent floats, one per axis. Nothing here pairs
    /// them into a vector or checks their range.
    /// </summary>
    public float champion_mobility_core_parts_scale_x { get; private set; }
    public float champion_mobility_core_parts_scale_y { get; private set; }
    public float champion_mobility_core_parts_scale_z { get; private set; }
    public string champion_mobility_core_parts_name { get; private set; }
    public int champion_mobility_created_user_id { get; private set; }

   
    /// <summary>
    /// Assigned a new object on every non-null DeSerialize, even when the reaction lookup yields
    /// null. Callers can therefore dereference it after a parse, but must still check its inner
    /// list, which stays null in that case.
    /// </summary>
    public GetChampionMobilityReactionModel _champion_mobility_reaction{get;private set;}

    public List<int> _champion_mobility_prized_id_list
    {
        get;
        private set;
    }

    /// <summary>
    /// Replaced with a fresh list on each non-null DeSerialize. Entries keep the order of the JSON
    /// array, so index i here matches element i of the source.
    /// </summary>
    public List<GetChampionMobilityEncountListModel> _champion_mobility_ecount_list {
		get;
		private set;
	} 

    /// <summary>
    /// Each entry owns a motion-data list, and each motion-data entry owns a pose-key list, giving
    /// three levels of nesting under this property.
    /// </summary>
    public List<GetChampionMobilityRegisterdMotionListModel> _champion_mobility_registerd_motion_list
    {
        get;
        private set;
    }

    /// <summary>
    /// Each entry carries a start point and a list of timed motion references, filled in JSON order
    /// like the other lists.
    /// </summary>
    public List<GetChampionMobilityRecordedMotionList> _champion_mobility_recorded_motion_list
    {
        get;
        private set;
    }

    /// <summary>
    /// One entry per attached child part, each carrying its ids, joints, names, colour and
    /// transform triples as flat scalar properties.
    /// </summary>
    public List<GetChampionMobilityChildPartsListModel> _champion_mobility_child_parts_list
    {
        get;
        private set;
    }

    public ChampionMobilityModel () {

    }

    /// <summary>
    /// Fills this object from one JSON dictionary. A null item skips the whole body: on a fresh
    /// instance, ints stay 0, floats 0f, and strings and lists null, while a reused instance keeps
    /// its previous values. Scalars are read first, then the reaction, then the lists. Each list is
    /// replaced rather than appended to, so calling DeSerialize twice never duplicates entries.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item) {
		if (item != null) {
            // Each scalar is read independently with the getter whose type matches its property;
            // what a missing key yields is decided inside JsonObject.
            champion_mobility_id = JsonObject.GetIntegerForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_MOBILITY_ID);
            champion_mobility_date = JsonObject.GetStringForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_DATE);
			champion_mobility_name = JsonObject.GetStringForKey (item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_NAME);
			champion_mobility_situation = JsonObject.GetStringForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_SITUATION);
			champion_mobility_description = JsonObject.GetStringForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_DESCRIPTION);
			champion_mobility_copied_count = JsonObject.GetIntegerForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_COPIED_COUNT);
            champion_mobility_parent_id = JsonObject.GetIntegerForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_PARENT_ID);
            champion_mobility_core_parts_id = JsonObject.GetIntegerForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CORE_PARTS_ID);
            champion_mobility_core_parts_color = JsonObject.GetIntegerForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CORE_PARTS_COLOR);
            champion_mobility_core_parts_scale_x = JsonObject.GetFloatForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CORE_PARTS_SCALE_X);
            champion_mobility_core_parts_scale_y = JsonObject.GetFloatForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CORE_PARTS_SCALE_Y);
            champion_mobility_core_parts_scale_z = JsonObject.GetFloatForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CORE_PARTS_SCALE_Z);
            champion_mobility_core_parts_name = JsonObject.GetStringForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CORE_PARTS_NAME);
            champion_mobility_created_user_id = JsonObject.GetIntegerForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CREATED_USER_ID);

			//reaction
			_champion_mobility_reaction = new GetChampionMobilityReactionModel ();
			// The dictionary goes straight to the child. If it is null, the child's own null check
			// skips its body, leaving allCount at 0 and its reaction list null.
			Dictionary<string,object> reactionDictionary = JsonObject.GetJsonDicForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REACTION);
			_champion_mobility_reaction.DeSerialize (reactionDictionary);

			//encount
			_champion_mobility_ecount_list = new List<GetChampionMobilityEncountListModel> ();
			List<Dictionary<string,object>> encountList = JsonObject.GetListJsonDicForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_ENCOUNTLIST);
			// Walks the array by index and builds one model per element. An empty array leaves an
			// empty but non-null list.
			for (int i = 0; i < encountList.Count; i ++) {
				GetChampionMobilityEncountListModel encountModel = new GetChampionMobilityEncountListModel ();
				// The child ignores a null element, yet the entry is still added below: it keeps
				// user id 0, point 0 and a null time, and the list count still matches the array
				// length.
				encountModel.DeSerialize (encountList [i]);

				_champion_mobility_ecount_list.Add (encountModel);
			}

            //registerdMotionList
            _champion_mobility_registerd_motion_list = new List<GetChampionMobilityRegisterdMotionListModel> ();
            // Same build pattern as the encounter list. Each registered-motion model recursively
            // parses its motion data and their pose keys before it is appended, so every entry in
            // the list is already fully populated.
            List<Dictionary<string, object>> registerdMotionListLists = JsonObject.GetListJsonDicForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST);

            for (int i = 0; i < registerdMotionListLists.Count; i++)
            {
                GetChampionMobilityRegisterdMotionListModel registerdMotionListModel = new
                    GetChampionMobilityRegisterdMotionListModel();
                // The child replaces its own motion-data list here, so the model added on the next
                // line already holds all of its nested levels.
                registerdMotionListModel.DeSerialize(registerdMotionListLists[i]);

                _champion_mobility_registerd_motion_list.Add(registerdMotionListModel);
            }
            

            //recordedMotionList
            _champion_mobility_recorded_motion_list = new List<GetChampionMobilityRecordedMotionList>();
            // Recorded motions are parsed with their start point and timed motion list; list order
            // follows the JSON array.
            List<Dictionary<string, object>> recordedMotionListLists = JsonObject.GetListJsonDicForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST);

            for(int i = 0; i < recordedMotionListLists.Count; i++)
            {
                GetChampionMobilityRecordedMotionList recordedMotionListModel = new
                    GetChampionMobilityRecordedMotionList();
                // Each recorded motion builds its own motions list inside this call before being
                // added.
                recordedMotionListModel.DeSerialize(recordedMotionListLists[i]);

                _champion_mobility_recorded_motion_list.Add(recordedMotionListModel);
            }

            //ChildPartsList
            _champion_mobility_child_parts_list = new List<GetChampionMobilityChildPartsListModel>();
            // Each element holds dozens of transform values.
            // GetChampionMobilityChildPartsListModel.DeSerialize copies them all before the entry
            // is appended.
            List<Dictionary<string, object>> childPartsListLists = JsonObject.GetListJsonDicForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST);

            for(int i = 0; i < childPartsListLists.Count; i++)
            {
                GetChampionMobilityChildPartsListModel childPartsModel = new
                    GetChampionMobilityChildPartsListModel();
                // A null element still produces an entry, whose values all stay at their defaults.
                childPartsModel.DeSerialize(childPartsListLists[i]);

                _champion_mobility_child_parts_list.Add(childPartsModel);
            }
        }
	}

	public override Dictionary<string, object> Serialize () {
		return null;
	}
}

/// <summary>
/// Reaction summary: a total count plus one entry per reaction kind.
/// </summary>
public class GetChampionMobilityReactionModel : Model {
	/// <summary>
	/// Taken directly from the JSON rather than computed from the entries. For example, entries
	/// with counts 2 and 3 only give 5 here if the JSON itself holds 5.
	/// </summary>
	public int champion_mobility_reaction_allCount { get; private set; }
	public List<GetChampionMobilityReactionsModel> _champion_mobility_reaction_listReactions { get; private set; }

	public GetChampionMobilityReactionModel () {

	}

	/// <summary>
	/// On null input nothing is set. Otherwise the count is read and the entry list is replaced by
	/// a new one filled in JSON order.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> item) {
		if (item != null) {
			champion_mobility_reaction_allCount = JsonObject.GetIntegerForKey (item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REACTION_ALL_COUNT);

			_champion_mobility_reaction_listReactions = new List<GetChampionMobilityReactionsModel> ();
			List<Dictionary<string,object>> items = JsonObject.GetListJsonDicForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REACTION_REACTIONS);
			// One GetChampionMobilityReactionsModel per array element, appended in the same order,
			// so an empty array gives an empty list.
			for (int i = 0; i < items.Count; i ++) {
				GetChampionMobilityReactionsModel reactionModel = new GetChampionMobilityReactionsModel ();
				reactionModel.DeSerialize (items [i]);
				_champion_mobility_reaction_listReactions.Add (reactionModel);
			}
		}
	}

	public override Dictionary<string, object> Serialize () {
		return null;
	}
}

/// <summary>
/// One reaction kind and its count, both integers. The kind is kept as the raw number from the
/// JSON, with no mapping to names here.
/// </summary>
public class GetChampionMobilityReactionsModel : Model {
	public int champion_mobility_reaction_items_reactionType{ get; private set; }
	public int champion_mobility_items_reaction_items_count{ get; private set; }

	public GetChampionMobilityReactionsModel () {
	}

	/// <summary>
	/// Null input leaves both values at 0 on a fresh instance. The parent still adds such an entry
	/// to its list.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> item) {
		if (item != null) {
			champion_mobility_reaction_items_reactionType = JsonObject.GetIntegerForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REACTION_REACTIONS_REACTION_TYPE);

			champion_mobility_items_reaction_items_count = JsonObject.GetIntegerForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REACTION_REACTIONS_COUNT);
		}
	}

	public override Dictionary<string, object> Serialize () {
		return null;
	}


}


/// <summary>
/// One encounter record: the other user's integer id, an integer point value and the encounter time
/// as the raw JSON string.
/// </summary>
public class GetChampionMobilityEncountListModel : Model {
	public int champion_mobility_encountList_encountUser_Id{ get; private set; }
	public int champion_mobility_encountList_point{ get; private set; }
    public string champion_mobility_encountList_encount_time{ get; private set; }

	public GetChampionMobilityEncountListModel () {
	}

	/// <summary>
	/// Reads three independent values. A null item leaves the id and point at 0 and the time null.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> item) {
		if (item != null) {
			champion_mobility_encountList_encountUser_Id = JsonObject.GetIntegerForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_ENCOUNTLIST_ENCOUNTUSER_ID);
			champion_mobility_encountList_point = JsonObject.GetIntegerForKey (item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_ENCOUNTLIST_POINT);
			champion_mobility_encountList_encount_time = JsonObject.GetStringForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_ENCOUNTLIST_ENCOUNT_TIME);
		}
	}

	public override Dictionary<string, object> Serialize () {
		return null;
	}


}

/// <summary>
/// A registered motion: its integer id plus an ordered list of motion data, each of which holds its
/// own pose keys.
/// </summary>
public class GetChampionMobilityRegisterdMotionListModel : Model
{
    public int champion_mobility_registerdMotionList_motion_Id { get; private set; }
    public List<GetChampionMobilityRegisterMotionListMotionDataModel> _champion_mobility_registerMotionList_motionData { get; private set; }

    public GetChampionMobilityRegisterdMotionListModel()
    {

    }

    /// <summary>
    /// Replaces the motion-data list on each non-null call. Each element is built and fully filled
    /// before being appended, so the list never holds a half-parsed child while this loop runs.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            champion_mobility_registerdMotionList_motion_Id = JsonObject.GetIntegerForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTION_ID);

            _champion_mobility_registerMotionList_motionData = new List<GetChampionMobilityRegisterMotionListMotionDataModel>();
            List<Dictionary<string, object>> items = JsonObject.GetListJsonDicForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA);

            for (int i = 0; i < items.Count; i++)
            {
                GetChampionMobilityRegisterMotionListMotionDataModel motionDataModel = new GetChampionMobilityRegisterMotionListMotionDataModel();
                motionDataModel.DeSerialize(items[i]);

                _champion_mobility_registerMotionList_motionData.Add(motionDataModel);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// Middle level of the registered-motion tree: one pose id and its ordered list of pose keys.
/// </summary>
public class GetChampionMobilityRegisterMotionListMotionDataModel:Model
{
    public int champion_mobility_registerdMotionList_motionData_pose_Id { get; private set; }
    public List<GetChampionMobilityRegisterMotionListPoseData> _champion_mobility_registerMotionList_poseData { get; private set; }

    public GetChampionMobilityRegisterMotionListMotionDataModel()
    {

    }

    /// <summary>
    /// Reads the pose id, then rebuilds the pose-key list from the nested array, one entry per
    /// element in JSON order.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            champion_mobility_registerdMotionList_motionData_pose_Id = JsonObject.GetIntegerForKey(item,DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA_POSE_ID);

            _champion_mobility_registerMotionList_poseData = new List<GetChampionMobilityRegisterMotionListPoseData>();
            List<Dictionary<string, object>> items = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA_POSEDATA);

            for (int i = 0; i < items.Count; i++)
            {
                GetChampionMobilityRegisterMotionListPoseData poseDataModel = new GetChampionMobilityRegisterMotionListPoseData();
                poseDataModel.DeSerialize(items[i]);

                _champion_mobility_registerMotionList_poseData.Add(poseDataModel);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// Leaf of the registered-motion tree: one integer key time and one integer key value. No sorting
/// by time is done, so entries keep their JSON order.
/// </summary>
public class GetChampionMobilityRegisterMotionListPoseData : Model
{
    public int champion_mobility_registerdMotionList_poseData_poseKeyTime { get; private set; }
    public int champion_mobility_registerdMotionList_poseData_poseKeyValue { get; private set; }


    public GetChampionMobilityRegisterMotionListPoseData()
    {

    }

    /// <summary>
    /// A null item leaves both the time and the value at 0. The parent still adds the entry.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if(item != null)
        {
            champion_mobility_registerdMotionList_poseData_poseKeyTime = JsonObject.GetIntegerForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA_POSEDATA_POSEKEY_TIME);
            champion_mobility_registerdMotionList_poseData_poseKeyValue = JsonObject.GetIntegerForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA_POSEDATA_POSEKEY_VALUE);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// A recorded motion: its id, its recording date as a string, a start point as three floats, and
/// the list of motions with their start times.
/// </summary>
public class GetChampionMobilityRecordedMotionList : Model
{
    public int champion_mobility_recordedMotionList_recorded_Id { get; private set; }
    public string champion_mobility_recordedMotionList_recorded_Date { get; private set; }
    public float champion_mobility_recordedMotionList_startPoint_X { get; private set; }
    public float champion_mobility_recordedMotionList_startPoint_Y { get; private set; }
    public float champion_mobility_recordedMotionList_startPoint_Z { get; private set; }
    public List<GetChampionMobilityRecordedMotionListMotions> _champion_mobility_recordedMotionList_motionsData { get; private set; }

    public GetChampionMobilityRecordedMotionList()
    {

    }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if(item != null)
        {
            champion_mobility_recordedMotionList_recorded_Id = JsonObject.GetIntegerForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_RECORDED_ID);

            champion_mobility_recordedMotionList_recorded_Date = JsonObject.GetStringForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_RECORDED_DATE);

            // Each start-point axis is read with its own key into its own float; nothing here
            // combines them.
            champion_mobility_recordedMotionList_startPoint_X = JsonObject.GetFloatForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_X);
            champion_mobility_recordedMotionList_startPoint_Y = JsonObject.GetFloatForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_Y);
            champion_mobility_recordedMotionList_startPoint_Z = JsonObject.GetFloatForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_Z);

            _champion_mobility_recordedMotionList_motionsData = new List<GetChampionMobilityRecordedMotionListMotions>();
            List<Dictionary<string, object>> motionItems = JsonObject.GetListJsonDicForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_MOTIONS);

            // Builds one motions model per array element, preserving JSON order; an empty array
            // gives an empty list.
            for(int i = 0; i < motionItems.Count; i++)
            {
                GetChampionMobilityRecordedMotionListMotions motionsModel = new GetChampionMobilityRecordedMotionListMotions();
                motionsModel.DeSerialize(motionItems[i]);

                _champion_mobility_recordedMotionList_motionsData.Add(motionsModel);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// One step of a recorded motion: a float start time and an integer motion id.
/// </summary>
public class GetChampionMobilityRecordedMotionListMotions:Model
{
    public float champion_mobility_recordedMotionList_motions_motionStartTime { get; private set; }
    public int champion_mobility_recordedMotionList_motions_motion_Id { get; private set; }

    public GetChampionMobilityRecordedMotionListMotions()
    {

    }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if(item != null)
        {
            // The start time is read as a float, unlike the integer pose-key time in
            // GetChampionMobilityRegisterMotionListPoseData.
            champion_mobility_recordedMotionList_motions_motionStartTime = JsonObject.GetFloatForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTIONSTARTTIME);
            champion_mobility_recordedMotionList_motions_motion_Id = JsonObject.GetIntegerForKey(item,
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTION_ID);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}


/// <summary>
/// Flat description of one child part attached to a parent part. It holds the part type and ids, a
/// joint number on each side, part names, a colour, and several X/Y/Z triples for rotations,
/// position, scale and module centre, plus the parent module id.
/// </summary>
public class GetChampionMobilityChildPartsListModel : Model
{
    /// <summary>
    /// The parts type and child parts id are strings, while the module, parent parts and parent
    /// module ids are integers.
    /// </summary>
    public string champion_childPartsList_Parts_Type { get; private set; }
    public int champion_childPartsList_Module_Id { get; private set; }
    public string champion_childPartsList_childParts_Id { get; private set; }
    public int champion_childPartsList_parentParts_Id { get; private set; }
    /// <summary>
    /// Both joint numbers come from the same entry, so one entry describes a single parent-joint to
    /// child-joint link.
    /// </summary>
    public int champion_childPartsList_parentPartsJoint_No { get; private set; }
    public int champion_childPartsList_childPartsJoint_No { get; private set; }
    public string champion_childPartsList_parentParts_Name { get; private set; }
    public string champion_childPartsList_childParts_Name { get; private set; }
    public int champion_childPartsList_childParts_Color { get; private set; }
    public float champion_childPartsList_childRoll_rotation_X { get; private set; }
    public float champion_childPartsList_childRoll_rotation_Y { get; private set; }
    public float champion_childPartsList_childRoll_rotation_Z { get; private set; }
    public float champion_childPartsList_childObj_rotation_X { get; private set; }
    public float champion_childPartsList_childObj_rotation_Y { get; private set; }
    public float champion_childPartsList_childObj_rotation_Z { get; private set; }
    public float champion_childPartsList_childLeap_rotation_X { get; private set; }
    public float champion_childPartsList_childLeap_rotation_Y { get; private set; }
    public float champion_childPartsList_childLeap_rotation_Z { get; private set; }
    public float champion_childPartsList_childParts_position_X { get; private set; }
    public float champion_childPartsList_childParts_position_Y { get; private set; }
    public float champion_childPartsList_childParts_position_Z { get; private set; }
    public float champion_childPartsList_childParts_rotation_X { get; private set; }
    public float champion_childPartsList_childParts_rotation_Y { get; private set; }
    public float champion_childPartsList_childParts_rotation_Z { get; private set; }
    public float champion_childPartsList_childParts_scale_X { get; private set; }
    public float champion_childPartsList_childParts_scale_Y { get; private set; }
    public float champion_childPartsList_childParts_scale_Z { get; private set; }
    public float champion_childPartsList_module_scale_X { get; private set; }
    public float champion_childPartsList_module_scale_Y { get; private set; }
    public float champion_childPartsList_module_scale_Z { get; private set; }
    public float champion_childPartsList_moduleCenter_position_X { get; private set; }
    public float champion_childPartsList_moduleCenter_position_Y { get; private set; }
    public float champion_childPartsList_moduleCenter_position_Z { get; private set; }
    public float champion_childPartsList_moduleLeap_rotation_X { get; private set; }
    public float champion_childPartsList_moduleLeap_rotation_Y { get; private set; }
    public float champion_childPartsList_moduleLeap_rotation_Z { get; private set; }
    public int champion_childPartsList_parentModule_Id { get; private set; }

    public GetChampionMobilityChildPartsListModel()
    {

    }

    /// <summary>
    /// Reads every value with the getter matching its property type. A null item leaves the whole
    /// entry at defaults, and the parent still adds it to its list.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if(item != null)
        {
            champion_childPartsList_Parts_Type = JsonObject.GetStringForKey(item, DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_TYPE);
            champion_childPartsList_Module_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULE_ID);
            champion_childPartsList_childParts_Id = JsonObject.GetStringForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST_CHILDPARTS_ID);
            champion_childPartsList_parentParts_Id = JsonObject.GetIntegerForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST_PARENTPARTS_ID);
            champion_childPartsList_parentPartsJoint_No = JsonObject.GetIntegerForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST_PARENTPARTSJOINT_NO);
            champion_childPartsList_childPartsJoint_No = JsonObject.GetIntegerForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST_CHILDPARTSJOINT_NO);
            champion_childPartsList_parentParts_Name = JsonObject.GetStringForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_PARENTPARTS_NAME);
            champion_childPartsList_childParts_Name = JsonObject.GetStringForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_NAME);
            champion_childPartsList_childParts_Color = JsonObject.GetIntegerForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_COLOR);
            champion_childPartsList_childRoll_rotation_X = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_X);
            champion_childPartsList_childRoll_rotation_Y = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Y);
            champion_childPartsList_childRoll_rotation_Z = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Z);
            champion_childPartsList_childLeap_rotation_X = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_X);
            champion_childPartsList_childLeap_rotation_Y = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Y);
            champion_childPartsList_childLeap_rotation_Z = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Z);
            champion_childPartsList_childParts_position_X = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_X);
            champion_childPartsList_childParts_position_Y = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Y);
            champion_childPartsList_childParts_position_Z = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Z);
            champion_childPartsList_childParts_rotation_X = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_X);
            champion_childPartsList_childParts_rotation_Y = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Y);
            champion_childPartsList_childParts_rotation_Z = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Z);
            champion_childPartsList_childParts_scale_X = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_X);
            champion_childPartsList_childParts_scale_Y = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Y);
            champion_childPartsList_childParts_scale_Z = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Z);
            // Module scale is kept apart from the child part's own scale read just above; both
            // triples are stored side by side.
            champion_childPartsList_module_scale_X = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULE_SCALE_X);
            champion_childPartsList_module_scale_Y = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Y);
            champion_childPartsList_module_scale_Z = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Z);
            // The module centre position is read as its own triple, separate from the child part's
            // position.
            champion_childPartsList_moduleCenter_position_X = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULECENTER_X);
            champion_childPartsList_moduleCenter_position_Y = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULECENTER_Y);
            champion_childPartsList_moduleCenter_position_Z = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULECENTER_Z);
            champion_childPartsList_moduleLeap_rotation_X = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULELEAP_X);
            champion_childPartsList_moduleLeap_rotation_Y = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULELEAP_Y);
            champion_childPartsList_moduleLeap_rotation_Z = JsonObject.GetFloatForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_MODULELEAP_Z);
            champion_childPartsList_parentModule_Id = JsonObject.GetIntegerForKey(item, 
                DefsJsonKey.Champion.CHAMPION_ITEMS_CHILDPARTSLIST_PARENTMODULE_ID);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

}
