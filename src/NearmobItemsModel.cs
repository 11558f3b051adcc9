/*
 * Parses one nearby-mobility entry from a JSON dictionary into flat properties plus a tree of
 * nested models. NearmobItemsModel.DeSerialize reads the scalar fields first. Then it reads the
 * optional reaction block, the prize list, the encounter list, the registered-motion list, the
 * optional recorded-motion block and the child-part list. For each list it creates a fresh child
 * model, hands it one dictionary and appends it in source order. Registered motions nest three
 * levels deep: each GetNearmobRegisterdMotionList holds motion-data entries, and each of those
 * holds pose key entries. Properties with private setters are written only by their own class's
 * DeSerialize, and a null dictionary leaves an instance unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NearmobItemsModel : Model
{

    //レスポンスデータ
    public int nearmob_items_Mobility_Id { get; private set; }
    public string nearmob_items_date { get; private set; }
    public string nearmob_items_name { get; private set; }
    public string nearmob_items_situation { get; private set; }
    public string nearmob_items_description { get; private set; }
    public int nearmob_items_parentId { get; private set; }
    public int nearmob_items_corePartsId { get; private set; }
    public string nearmob_items_corePartsName { get; private set; }
    public int nearmob_items_createdUser_Id { get; private set; }
    public string nearmob_items_createdUserName { get; private set; }
    public int nearmob_items_coreParts_Color { get; private set; }
    public float nearmob_items_coreParts_Scale_X { get; private set; }
    public float nearmob_items_coreParts_Scale_Y { get; private set; }
    public float nearmob_items_coreParts_Scale_Z { get; private set; }
    /// <summary>
    /// Set only when the reaction object is present. Otherwise it keeps its previous value, which
    /// is 0 on a fresh instance.
    /// </summary>
    public int nearmob_reaction_allcount { get; private set; }
    /// <summary>
    /// Stays null on a fresh instance when the response has no reaction object, so readers must
    /// check for null before iterating.
    /// </summary>
    public List<GetNearmobItemsReactionItemsList> _nearmob_reaction_items_list { get; private set; }
    /// <summary>
    /// A public field, unlike the properties around it, so any code can replace it. It starts
    /// empty, and DeSerialize swaps in the list object taken from the response dictionary itself.
    /// The as cast does not copy, so a change made through one reference is seen through the other.
    /// </summary>
    public List<object> nearmob_prized_list = new List<object>();
    /// <summary>
    /// Encounter and registered-motion lists are recreated on every non-null DeSerialize call.
    /// </summary>
    public List<GetNearmobEncountList> _nearmob_encount_list { get; private set; }
    public List<GetNearmobRegisterdMotionList> _nearmob_registerMotion_list { get; private set;}

    /// <summary>
    /// All recorded-motion values below are written only when the recorded-motion object is
    /// present. When it is absent they keep whatever they held before.
    /// </summary>
    public int nearmob_recordedMotionList_recorded_Id { get; private set; }
    public string nearmob_recordedMotionList_recorded_Data { get; private set; }
    public float nearmob_recordedMotionList_startPoint_X { get; private set; }
    public float nearmob_recordedMotionList_startPoint_Y { get; private set; }
    public float nearmob_recordedMotionList_startPoint_Z { get; private set; }
    public float nearmob_recordedMotionList_startRotation_X { get; private set; }
    public float nearmob_recordedMotionList_startRotation_Y { get; private set; }
    public float nearmob_recordedMotionList_startRotation_Z { get; private set; }
    /// <summary>
    /// Stays null on a fresh instance when the response has no recorded-motion object.
    /// </summary>
    public List<GetNearmobRecordedMotionListMotions> _nearmob_recordedMotionList_motionsData { get; private set; }
    public List<GetNearmobRecordedMotionList> _nearmob_recordedMotion { get; private set; }

    /// <summary>
    /// Recreated on every non-null DeSerialize call, one GetNearmobChildPartsListModel per
    /// dictionary in source order.
    /// </summary>
    public List<GetNearmobChildPartsListModel> _nearmob_childParts_list{ get; private set; }

    public NearmobItemsModel()
    {

    }
    //レスポンス解析
    public override void DeSerialize(Dictionary<string, object> item)
    {

        // Reads scalars first, then each nested block. The two optional blocks, reaction and
        // recorded motion, are guarded separately, so a missing one skips only that block and the
        // lists after it are still read.
        if (item != null)
		{
            //nearmob_items
            Dictionary<string, object> tmpList = new Dictionary<string, object>();
            // Mobility, parent, core-part and creator ids are read as integers; the date, names,
            // situation and description are read as strings.
            nearmob_items_Mobility_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_MOBILITY_ID);
            nearmob_items_date = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_DATE);
            nearmob_items_name = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_NAME);
            nearmob_items_situation = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_SITUATION);
            nearmob_items_description = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_DESCRIPTION);
            nearmob_items_parentId = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_PARENT_ID);
            nearmob_items_corePartsId = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_COREPARTS_ID);
            nearmob_items_corePartsName = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_COREPARTS_NAME);
            nearmob_items_createdUser_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CREATEDUSER_ID);
            nearmob_items_createdUserName = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CREATEDUSER_NAME);
            nearmob_items_coreParts_Color = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_COREPARTS_COLOR);
            // Core-part scale arrives as three separate float keys rather than one vector value.
            nearmob_items_coreParts_Scale_X = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_COREPARTS_SCALE_X);
            nearmob_items_coreParts_Scale_Y = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_COREPARTS_SCALE_Y);
            nearmob_items_coreParts_Scale_Z = JsonObject.GetFloatForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_COREPARTS_SCALE_Z);

            // The reaction object is optional. Its total count and per-type items are read only
            // from inside it, never from the top-level dictionary.
            tmpList = JsonObject.GetJsonDicForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REACTION);
            if (tmpList != null)
            {
                nearmob_reaction_allcount = JsonObject.GetIntegerForKey(tmpList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REACTION_ALLCOUNT);
                this._nearmob_reaction_items_list = new List<GetNearmobItemsReactionItemsList>();
                // Per-type reaction entries sit under the shared ItemData.ITEMS_INFO key rather
                // than a Nearmob key.
                List<Dictionary<string, object>> tmpItemsList = JsonObject.GetListJsonDicForKey(tmpList, DefsJsonKey.ItemData.ITEMS_INFO);
                for (int i=0; i < tmpItemsList.Count; i++)
                {
                    // Each entry becomes its own model. For example, two entries give two
                    // GetNearmobItemsReactionItemsList objects in the same order.
                    GetNearmobItemsReactionItemsList model = new GetNearmobItemsReactionItemsList();
                    model.DeSerialize(tmpItemsList[i]);
                    this._nearmob_reaction_items_list.Add(model);
                }
            }

            // An absent key or a value that is not a List<object> gives an empty prize list.
            object prizedValue;
            // The elements stay untyped objects. No child model is built for them, unlike the
            // other lists in this method.
            nearmob_prized_list = (item.TryGetValue(DefsJsonKey.Nearmob.NEARMOB_ITEMS_PRIZEDLIST, out prizedValue) ? prizedValue as List<object> : null) ?? new List<object>();

            // Rebuilt on every call, so encounters from an earlier call are dropped.
            this._nearmob_encount_list = new List<GetNearmobEncountList>();
            List<Dictionary<string, object>> tmpEncountList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_ENCOUNTLIST);
            for(int i=0;i<tmpEncountList.Count;i++)
            {
                GetNearmobEncountList model = new GetNearmobEncountList();
                model.DeSerialize(tmpEncountList[i]);
                this._nearmob_encount_list.Add(model);
            }

            // Each registered motion parses its own motion-data list, and each motion-data entry
            // parses its own pose list, so this loop builds the whole three-level tree.
            this._nearmob_registerMotion_list = new List<GetNearmobRegisterdMotionList>();
            List<Dictionary<string, object>> tmpRegisterMotionList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REGISTERDMOTIONLIST);
            for(int i=0;i<tmpRegisterMotionList.Count;i++)
            {
                GetNearmobRegisterdMotionList model = new GetNearmobRegisterdMotionList();
                model.DeSerialize(tmpRegisterMotionList[i]);
                this._nearmob_registerMotion_list.Add(model);
            }

            //nearmob_recordedMotionListはwaitがない場合または存在しない場合はnullが利用される可能性あり
            Dictionary<string, object> tmpRecordedMotionList = new Dictionary<string, object>();
            // A null result leaves the recorded-motion values and their motions list as they were.
            // On a fresh instance the motions list stays null.
            tmpRecordedMotionList = JsonObject.GetJsonDicForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST);
            if (tmpRecordedMotionList != null)
            {
                nearmob_recordedMotionList_recorded_Id = JsonObject.GetIntegerForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_RECORDED_ID);
                nearmob_recordedMotionList_recorded_Data = JsonObject.GetStringForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_RECORDED_DATE);
                // Start point and start rotation are each read as separate X, Y, Z floats.
                nearmob_recordedMotionList_startPoint_X = JsonObject.GetFloatForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_X);
                nearmob_recordedMotionList_startPoint_Y = JsonObject.GetFloatForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Y);
                nearmob_recordedMotionList_startPoint_Z = JsonObject.GetFloatForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Z);
                nearmob_recordedMotionList_startRotation_X = JsonObject.GetFloatForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_X);
                nearmob_recordedMotionList_startRotation_Y = JsonObject.GetFloatForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_Y);
                nearmob_recordedMotionList_startRotation_Z = JsonObject.GetFloatForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_Z);

                // This list is created only inside the guarded block, so it exists only when the
                // recorded-motion object does.
                this._nearmob_recordedMotionList_motionsData = new List<GetNearmobRecordedMotionListMotions>();
                List<Dictionary<string, object>> tmpRecordedMotions = JsonObject.GetListJsonDicForKey(tmpRecordedMotionList, DefsJsonKey.Nearmob.NEARMOB_ITEMS_RECORDEDMOTIONLIST_MOTIONS);
                for (int i=0; i<tmpRecordedMotions.Count; i++)
                {
                    GetNearmobRecordedMotionListMotions model = new GetNearmobRecordedMotionListMotions();
                    model.DeSerialize(tmpRecordedMotions[i]);
                    this._nearmob_recordedMotionList_motionsData.Add(model);
                }

            }

            // Child parts are read last and the list is always rebuilt, even when the
            // recorded-motion block was skipped.
            this._nearmob_childParts_list = new List<GetNearmobChildPartsListModel>();
            List<Dictionary<string, object>> tmpNearmobChildPartsList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_CHILDPARTSLIST);
            for(int i=0; i < tmpNearmobChildPartsList.Count; i++)
            {
                GetNearmobChildPartsListModel model = new GetNearmobChildPartsListModel();
                model.DeSerialize(tmpNearmobChildPartsList[i]);
                this._nearmob_childParts_list.Add(model);
            }
		}
    }

    //リクエスト生成
    public override Dictionary<string, object> Serialize()
    {

        return null;
    }

}

// Nearmob_items_reactionの中身
[System.Serializable]
public class GetNearmobItemsReactionItemsList : Model
{
    /// <summary>
    /// One row of the reaction object holds a reaction type and how many of that type were counted,
    /// both as integers.
    /// </summary>
    public int nearmob_items_reaction_items_reactionType { get; private set; }
    public int nearmob_items_reaction_items_count { get; private set; }

    /// <summary>
    /// A null item leaves both values unchanged, which is 0 on a fresh instance.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            nearmob_items_reaction_items_reactionType = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REACTION_ITEMS_REACTIONTYPE);
            nearmob_items_reaction_items_count = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REACTION_ITEMS_COUNT);
        }
    }
    // リクエスト生成
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// Nearmob_items_encountにある出会った回数分のモビリティ情報
[System.Serializable]
public class GetNearmobEncountList : Model
{

    /// <summary>
    /// One encounter holds the other mobility's id, an integer point value, and the encounter time.
    /// </summary>
    public int nearmob_encountList_encountMobility_Id { get; private set; }
    public int nearmob_encountList_point { get; private set; }
    /// <summary>
    /// The encounter time is kept as the raw string, and no date parsing happens here.
    /// </summary>
    public string nearmob_encountList_encount_Time { get; private set; }


    public override void DeSerialize(Dictionary<string, object> item)
    {

        if (item != null)
        {

            this.nearmob_encountList_encountMobility_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_ENCOUNTLIST_ENCOUNTMOBILITY_ID);
            this.nearmob_encountList_point = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_ENCOUNTLIST_POINT);
            this.nearmob_encountList_encount_Time = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_ENCOUNTLIST_ENCOUNT_TIME);
        }
    }

    public override Dictionary<string, object> Serialize()
    {

        return null;
    }

}

// Nearmob_items_registerdをポーズ情報モデルをリストにして扱うようになったのでそのモデル
[System.Serializable]
public class GetNearmobRegisterdMotionList : Model
{
    // ポーズ情報モデルModel
    public int nearmob_registerdMotionList_motion_Id { get; private set; }
    /// <summary>
    /// Rebuilt by DeSerialize on each non-null call; it is null until then.
    /// </summary>
    public List<GetNearmobRegisterMotionListMotionData> _nearmob_registerMotionList_motionData { get; private set; }

    /// <summary>
    /// Reads the motion id, then builds one GetNearmobRegisterMotionListMotionData per dictionary
    /// in source order. Each of those then builds its own pose list.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {

            // モーション番号
            this.nearmob_registerdMotionList_motion_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_ID);

            //モーションデータ
            this._nearmob_registerMotionList_motionData = new List<GetNearmobRegisterMotionListMotionData>();
            List<Dictionary<string, object>> tmpRegisterMotionList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA);
            for (int i = 0; i < tmpRegisterMotionList.Count; i++)
            {
                GetNearmobRegisterMotionListMotionData model = new GetNearmobRegisterMotionListMotionData();
                model.DeSerialize(tmpRegisterMotionList[i]);
                this._nearmob_registerMotionList_motionData.Add(model);
            }

        }
    }

    public override Dictionary<string, object> Serialize()
    {

        return null;
    }

}

// Nearmob_items_registerdMotionDataをポーズ情報モデルをリストにして扱うようになったのでそのモデル
[System.Serializable]
public class GetNearmobRegisterMotionListMotionData : Model
{
    public int nearmob_registerdMotionList_motionData_pose_Id { get; private set; }
    public string nearmob_registerdMotionList_motionData_pose_Path { get; private set; }
    /// <summary>
    /// Null until DeSerialize runs with a non-null item, then rebuilt on each such call.
    /// </summary>
    public List<GetNearmobRegisterMotionListPoseData> _nearmob_registerMotionList_poseData { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {

        if (item != null)
        {

            this.nearmob_registerdMotionList_motionData_pose_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_ID);
            // The pose path is kept as the raw string from the response.
            this.nearmob_registerdMotionList_motionData_pose_Path = JsonObject.GetStringForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_PATH);
            this._nearmob_registerMotionList_poseData = new List<GetNearmobRegisterMotionListPoseData>();
            List<Dictionary<string, object>> tmpRegisterMotionList = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA);
            for (int i = 0; i < tmpRegisterMotionList.Count; i++)
            {
                GetNearmobRegisterMotionListPoseData model = new GetNearmobRegisterMotionListPoseData();
                model.DeSerialize(tmpRegisterMotionList[i]);
                this._nearmob_registerMotionList_poseData.Add(model);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// Nearmob_items_registerdMotionData_poseDataをポーズ情報モデルをリストにして扱うようになったのでそのモデル
[System.Serializable]
public class GetNearmobRegisterMotionListPoseData : Model
{
    /// <summary>
    /// Key time and key value are both stored as int.
    /// </summary>
    public int nearmob_registerdMotionList_motionData_poseData_poseKeyTime { get; private set; }
    public int nearmob_registerdMotionList_motionData_poseData_poseKeyValue { get; private set; }

    /// <summary>
    /// Innermost level of the registered-motion tree. It has no nested list, so a null item simply
    /// leaves both values as they were.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // 変化を起こした時間と位置情報
            this.nearmob_registerdMotionList_motionData_poseData_poseKeyTime = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_TIME);
            this.nearmob_registerdMotionList_motionData_poseData_poseKeyValue = JsonObject.GetIntegerForKey(item, DefsJsonKey.Nearmob.NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_VALUE);
        }
    }

    public override Dictionary<string, object> Serialize()
    {

        return null;
    }
}
