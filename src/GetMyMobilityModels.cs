/*
 * Parses the player's own mobilities from a JSON-decoded dictionary. GetMyMobilityModel reads a
 * count and a list of entries, and turns each entry into a MyMobilityItemsModel. That model's
 * DeSerialize reads descriptive, core-part and creator fields, then an optional reaction block, a
 * raw prize list and four nested lists: encounters, registered motions, recorded motions and child
 * parts. Each nested list is built by creating one child model per dictionary and calling its
 * DeSerialize. Registered and recorded motions nest further, down to pose keyframes and timed
 * motion references.
 */
using System.Collections.Generic;

/// <summary>
/// Top-level container for the player's mobilities; the count and the item list are read
/// independently of each other.
/// </summary>
public class GetMyMobilityModel : Model 
{
    // コンストラクタ
    public GetMyMobilityModel() {
    }

    // マイモビリティのデータ
    // マイモビリティの数
    public int myMobility_count { get; private set; }

    // マイモビリティ毎のデータ
    public List<MyMobilityItemsModel> _myMobility_itemModel_list { get; private set; }

    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // A null item assigns nothing, so on a fresh instance the count is 0 and the list is null.
        if (item != null)
        {
            // The count is taken as sent and is never compared with the number of parsed items. It
            // can differ from _myMobility_itemModel_list.Count whenever the payload disagrees with
            // itself.
            myMobility_count
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_COUNT);

            // modelをインスタンス化
            _myMobility_itemModel_list = new List<MyMobilityItemsModel>();


            // 新たに要素のDictionary<string, object>でListを作成
            var createList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS);



            // Each dictionary becomes one MyMobilityItemsModel in the same order. An empty list
            // yields an empty, non-null list.
            for (int i = 0; i < createList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                MyMobilityItemsModel MyMobilityItems = new MyMobilityItemsModel();

                // Dictionary<string, object>を渡して、その要素を解析
                MyMobilityItems.DeSerialize(createList[i]);

                // 解析した要素1個分を追加
                _myMobility_itemModel_list.Add(MyMobilityItems);
            }
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// One owned mobility. Its scalar fields come straight from the dictionary, while reactions,
/// prizes, encounters, motions and child parts come from nested structures parsed in DeSerialize.
/// </summary>
public class MyMobilityItemsModel : Model 
{
    // コンストラクタ
    public MyMobilityItemsModel() 
    {
        
    }

    // 自身モビリティの情報
    // モビリティのPreID
    public int myMobility_items_Mobility_Id { get; private set; }
    // 日付
    public string myMobility_items_date { get; private set; }
    // 自身モビリティの名前
    public string myMobility_items_name { get; private set; }
    // 自身モビリティのシチュエーション
    public string myMobility_items_situation { get; private set; }
    // 自身モビリティの説明文
    public string myMobility_items_description { get; private set; }
    // 自身モビリティの派生先
    public int myMobility_items_parentId { get; private set; }
    // 自身モビリティのコアパーツID
    public int myMobility_items_corePartsId { get; private set; }
    // 自身モビリティのコアパーツ名
    public string myMobility_items_corePartsName { get; private set; }
    // 作成者のプレイヤーデータ
    public int myMobility_items_createdUser_Id { get; private set; }
    // 作成者のプレイヤーデータ
    public string myMobility_items_createdUser_Name { get; private set; }
    // 作成者のプレイヤーデータ
    public string myMobility_items_createdUser_Rank { get; private set; }
    // 自身モビリティの変形データ
    // 自身モビリティコアの色識別子
    public int myMobility_items_coreParts_Color { get; private set; }
    // 自身モビリティコアのスケールX
    public float myMobility_items_coreParts_Scale_X { get; private set; }
    // 自身モビリティコアのスケールY
    public float myMobility_items_coreParts_Scale_Y { get; private set; }
    // 自身モビリティコアのスケールZ
    public float myMobility_items_coreParts_Scale_Z { get; private set; }
    // 自身モビリティのリアクション
    // リアクション全部の数
    public int myMobility_reaction_allcount { get; private set; }
    /// <summary>
    /// Stays null until DeSerialize finds a reaction block; see the null check on reactionData.
    /// </summary>
    public List<GetMyMobilityItemsReactionItemsList> _myMobility_reaction_items_list { get; private set; }
    // 自身モビリティの賞取得リスト
    public List<object> myMobility_prized_list = new List<object>();
    // 自身モビリティのエンカウントリスト
    public List<GetMyMobilityEncountList> _myMobility_encount_list { get; private set; }
    // 自身モビリティの登録モーション
    public List<GetMyMobilityRegisterdMotionList> _myMobility_registerMotion_list { get; private set; }
    // 自身モビリティの記録済モーション
    public List<GetMyMobilityRecordedMotionList> _myMobility_recordedMotion_list { get; private set; }
    // 自身モビリティの所持パーツ
    public List<GetMyMobilityChildPartsListModel> _myMobility_childParts_list { get; private set; }


    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // Scalars are read first, then the nested parts. On every non-null call the encounter,
        // registered, recorded and child-part lists are replaced with fresh lists, so parsing
        // twice does not append to earlier results. The reaction list is the exception: it is
        // replaced only when a reaction block is present.
        if (item != null)
        {
            myMobility_items_Mobility_Id
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_MOBILITY_ID);
            // The date is stored as the raw string from the payload and is not parsed into a date
            // type.
            myMobility_items_date
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_DATE);
            myMobility_items_name
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_NAME);
            myMobility_items_situation
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_SITUATION);
            myMobility_items_description
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_DESCRIPTION);
            myMobility_items_parentId
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_PARENT_ID);
            myMobility_items_corePartsId
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_ID);
            myMobility_items_createdUser_Id
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CREATEDUSER_ID);
            myMobility_items_corePartsName
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_NAME);
            myMobility_items_createdUser_Name
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CREATEDUSER_NAME);
            myMobility_items_createdUser_Rank
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CREATEDUSER_RANK);
            myMobility_items_coreParts_Color
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_COLOR);
            // The core part's scale is read as three separate floats, one key per axis.
            myMobility_items_coreParts_Scale_X
                = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_SCALE_X);
            myMobility_items_coreParts_Scale_Y
                = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_SCALE_Y);
            myMobility_items_coreParts_Scale_Z
                = JsonObject.GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_COREPARTS_SCALE_Z);

            //----リアクションの解析
            Dictionary<string, object> reactionData = new Dictionary<string, object>();
            // The reaction data is a nested dictionary, so its total and its per-type list are
            // read from it rather than from item.
            reactionData
                = JsonObject.GetJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REACTION);
                
            // When the lookup returns null, the whole reaction block is skipped. On a fresh
            // instance this leaves allcount at 0 and the reaction list null; on a repeated call
            // both keep their earlier values.
            if(reactionData != null)
            {  
                // The total is read as given and is not recomputed from the per-type counts in the
                // list.
                myMobility_reaction_allcount
                    = JsonObject.GetIntegerForKey(reactionData, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REACTION_ALLCOUNT);
                // modelをインスタンス化
                _myMobility_reaction_items_list = new List<GetMyMobilityItemsReactionItemsList>();

                // 新たに要素のDictionary<string, object>でListを作成
                var createList = JsonObject
                    .GetListJsonDicForKey(reactionData, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REACTIONLIST);

                // Each reaction dictionary becomes one GetMyMobilityItemsReactionItemsList in
                // payload order; an empty list yields an empty list.
                for (int i = 0; i < createList.Count; i++)
                {
                    // 新たに1行分modelをインスタンス化
                    GetMyMobilityItemsReactionItemsList MyMobilityReactionItems = new GetMyMobilityItemsReactionItemsList();

                    // Dictionary<string, object>を渡して、その要素を解析
                    MyMobilityReactionItems.DeSerialize(createList[i]);

                    // 解析した要素1個分を追加
                    _myMobility_reaction_items_list.Add(MyMobilityReactionItems);
                }     
            }

            // リワード・賞
            object prizedValue;
            // This value is read directly from item rather than through JsonObject. TryGetValue
            // gives null when the key is absent, and the as cast gives null when the value is not
            // a List<object>, for example a string. The ?? then substitutes a new empty list, so
            // after any non-null call the prize list is never null. Its elements are kept as raw
            // objects.
            myMobility_prized_list = (item.TryGetValue(DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_PRIZEDLIST, out prizedValue) ? prizedValue as List<object> : null) ?? new List<object>();



            // エンカウントリストの解析
            // modelをインスタンス化
            _myMobility_encount_list = new List<GetMyMobilityEncountList>();


            // 新たに要素のDictionary<string, object>でListを作成
            var encountList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_ENCOUNTLIST);



            // Each encounter dictionary becomes one GetMyMobilityEncountList. Repeated encounters
            // with the same mobility id are kept as separate entries.
            for (int i = 0; i < encountList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMyMobilityEncountList MyMobilityItems = new GetMyMobilityEncountList();

                // Dictionary<string, object>を渡して、その要素を解析
                MyMobilityItems.DeSerialize(encountList[i]);

                // 解析した要素1個分を追加
                _myMobility_encount_list.Add(MyMobilityItems);
            }

            // 登録モーション データ
            // modelをインスタンス化
            _myMobility_registerMotion_list = new List<GetMyMobilityRegisterdMotionList>();


            // 新たに要素のDictionary<string, object>でListを作成
            var registerList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REGISTERDMOTIONLIST);



            // Each registered motion is parsed recursively through its motion data and pose
            // keyframes before the next registered motion is read.
            for (int i = 0; i < registerList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMyMobilityRegisterdMotionList RegisterMotionItems = new GetMyMobilityRegisterdMotionList();

                // Dictionary<string, object>を渡して、その要素を解析
                RegisterMotionItems.DeSerialize(registerList[i]);

                // 解析した要素1個分を追加
                _myMobility_registerMotion_list.Add(RegisterMotionItems);
            }




            // 記録済みモーション データ
            // modelをインスタンス化
            _myMobility_recordedMotion_list = new List<GetMyMobilityRecordedMotionList>();


            // 新たに要素のDictionary<string, object>でListを作成
            var recordedList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST);



            // Recorded motions are built the same way; each carries a start point and a list of
            // timed motion references.
            for (int i = 0; i < recordedList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMyMobilityRecordedMotionList recordedMotionItems = new GetMyMobilityRecordedMotionList();

                // Dictionary<string, object>を渡して、その要素を解析
                recordedMotionItems.DeSerialize(recordedList[i]);

                // 解析した要素1個分を追加
                _myMobility_recordedMotion_list.Add(recordedMotionItems);
            }



            // 所持パーツ
            // modelをインスタンス化
            _myMobility_childParts_list = new List<GetMyMobilityChildPartsListModel>();


            // 新たに要素のDictionary<string, object>でListを作成
            var childList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_CHILDPARTSLIST);



            // Child parts are built with GetMyMobilityChildPartsListModel, and its own DeSerialize
            // fills its fields.
            for (int i = 0; i < childList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMyMobilityChildPartsListModel childMotionItems = new GetMyMobilityChildPartsListModel();

                // Dictionary<string, object>を渡して、その要素を解析
                childMotionItems.DeSerialize(childList[i]);

                // 解析した要素1個分を追加
                _myMobility_childParts_list.Add(childMotionItems);
            }
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// リアクションリスト
public class GetMyMobilityItemsReactionItemsList : Model 
{
    // コンストラクタ
    public GetMyMobilityItemsReactionItemsList() 
    {
        
    }

    // 自身モビリティのリアクションリスト
    public string myMobility_items_reaction_items_reactionType { get; private set; }
    /// <summary>
    /// This count belongs to the one reaction type on the same entry, not to all reactions.
    /// </summary>
    public int myMobility_items_reaction_items_count { get; private set; }


    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // A null item assigns nothing, leaving the type null and the count 0 on a fresh instance.
        if (item != null)
        {
            myMobility_items_reaction_items_reactionType
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_REACTION_ITEMS_REACTIONTYPE); 
            myMobility_items_reaction_items_count
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_REACTION_ITEMS_COUNT);

        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// エンカウントリスト
public class GetMyMobilityEncountList : Model 
{
    // コンストラクタ
    public GetMyMobilityEncountList() 
    {
        
    }

    // 自身モビリティのエンカウントリスト
    public int myMobility_encountList_encountMobility_Id { get; private set; }
    public int myMobility_encountList_point { get; private set; }
    /// <summary>
    /// The encounter time is kept as the raw string from the payload.
    /// </summary>
    public string myMobility_encountList_encount_time { get; private set; }


    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // A null item leaves all three fields at their defaults on a fresh instance.
        if (item != null)
        {
            myMobility_encountList_encountMobility_Id
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_ENCOUNTLIST_ENCOUNTMOBILITY_ID);
            myMobility_encountList_point
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_ENCOUNTLIST_POINT);
            myMobility_encountList_encount_time
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ENCOUNTLIST_ENCOUNT_TIME);
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// 登録モーションリスト
public class GetMyMobilityRegisterdMotionList : Model 
{
    // コンストラクタ
    public GetMyMobilityRegisterdMotionList() 
    {
        
    }

    // 自身モビリティの登録モーションリスト
    public int myMobility_registerdMotionList_motion_Id { get; private set; }
    /// <summary>
    /// Holds one entry per motion data dictionary; it is null before the first DeSerialize call
    /// with a non-null item.
    /// </summary>
    public List<GetMyMobilityRegisterMotionListMotionData> _myMobility_registerMotionList_motionData { get; private set; }


    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            myMobility_registerdMotionList_motion_Id
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_ID);


            // modelをインスタンス化
            _myMobility_registerMotionList_motionData = new List<GetMyMobilityRegisterMotionListMotionData>();


            // 新たに要素のDictionary<string, object>でListを作成
            var createList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTIONDATA);



            // For a motion with two motion data dictionaries this loop adds two entries, and each
            // of them parses its own pose keyframe list.
            for (int i = 0; i < createList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMyMobilityRegisterMotionListMotionData MyMobilityRegisterMotionItems = new GetMyMobilityRegisterMotionListMotionData();

                // Dictionary<string, object>を渡して、その要素を解析
                MyMobilityRegisterMotionItems.DeSerialize(createList[i]);

                // 解析した要素1個分を追加
                _myMobility_registerMotionList_motionData.Add(MyMobilityRegisterMotionItems);
            }
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// 登録モーションリストのモーションデータリスト
public class GetMyMobilityRegisterMotionListMotionData : Model 
{
    // コンストラクタ
    public GetMyMobilityRegisterMotionListMotionData() 
    {
        
    }

    // 自身モビリティの登録モーションリスト
    public int myMobility_registerdMotionList_motionData_pose_Id { get; private set; }
    /// <summary>
    /// The pose path is kept as the raw string from the payload.
    /// </summary>
    public string myMobility_registerdMotionList_motionData_pose_Path { get; private set; }

    public List<GetMyMobilityRegisterMotionListPoseData> _myMobility_registerMotionList_poseData { get; private set; }


    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // With a null item nothing is assigned, so the keyframe list stays null on a fresh
        // instance.
        if (item != null)
        {
            myMobility_registerdMotionList_motionData_pose_Id
                = JsonObject.GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_ID);
            myMobility_registerdMotionList_motionData_pose_Path
                = JsonObject.GetStringForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_PATH);


            // modelをインスタンス化
            _myMobility_registerMotionList_poseData = new List<GetMyMobilityRegisterMotionListPoseData>();


            // 新たに要素のDictionary<string, object>でListを作成
            var createList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA);



            // Each keyframe dictionary becomes one GetMyMobilityRegisterMotionListPoseData in
            // payload order, with no sorting by time.
            for (int i = 0; i < createList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMyMobilityRegisterMotionListPoseData MyMobilityRegisterMotionItems = new GetMyMobilityRegisterMotionListPoseData();

                // Dictionary<string, object>を渡して、その要素を解析
                MyMobilityRegisterMotionItems.DeSerialize(createList[i]);

                // 解析した要素1個分を追加
                _myMobility_registerMotionList_poseData.Add(MyMobilityRegisterMotionItems);
            }
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// 登録モーションリストのポーズデータ
public class GetMyMobilityRegisterMotionListPoseData : Model 
{
    // コンストラクタ
    public GetMyMobilityRegisterMotionListPoseData() 
    {
        
    }

    // 自身モビリティの登録モーションリスト
    public int myMobility_registerdMotionList_motionData_poseData_poseKeyTime { get; private set; }
    /// <summary>
    /// Both keyframe values here are int and are read with GetIntegerForKey, whereas
    /// GetModuleRegisterMotionListPoseData stores its time and value as float.
    /// </summary>
    public int myMobility_registerdMotionList_motionData_poseData_poseKeyValue { get; private set; }



    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // A null item leaves both values at 0 on a fresh instance.
        if (item != null)
        {
            myMobility_registerdMotionList_motionData_poseData_poseKeyTime
                = JsonObject
                .GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_TIME);
            myMobility_registerdMotionList_motionData_poseData_poseKeyValue
                = JsonObject
                .GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_VALUE);
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// 記録済みモーションリストのモーションデータリスト
public class GetMyMobilityRecordedMotionList : Model 
{
    // コンストラクタ
    public GetMyMobilityRecordedMotionList() 
    {
        
    }

    // 自身モビリティの記録済みモーションリスト
    public int myMobility_recordedMotionList_recorded_Id { get; private set; }
    /// <summary>
    /// Read as an int through GetIntegerForKey.
    /// </summary>
    public int myMobility_recordedMotionList_recorded_Data { get; private set; }
    /// <summary>
    /// The start point's three coordinates are stored as separate floats, one key per axis.
    /// </summary>
    public float myMobility_recordedMotionList_startPoint_X { get; private set; }
    public float myMobility_recordedMotionList_startPoint_Y { get; private set; }
    public float myMobility_recordedMotionList_startPoint_Z { get; private set; }
    /// <summary>
    /// Stays null until DeSerialize runs with a non-null dictionary.
    /// </summary>
    public List<GetMyMobilityRecordedMotionListMotions> _myMobility_recordedMotionList_motionsData { get; private set; }

    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // Scalars are read before the nested motions list; a null item skips both.
        if (item != null)
        {
            myMobility_recordedMotionList_recorded_Id
                = JsonObject
                .GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_RECORDED_ID);
            myMobility_recordedMotionList_recorded_Data
                = JsonObject
                .GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_RECORDED_DATA);
            myMobility_recordedMotionList_startPoint_X
                = JsonObject
                .GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_X);
            myMobility_recordedMotionList_startPoint_Y
                = JsonObject
                .GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Y);
            myMobility_recordedMotionList_startPoint_Z
                = JsonObject
                .GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Z);


            // modelをインスタンス化
            _myMobility_recordedMotionList_motionsData = new List<GetMyMobilityRecordedMotionListMotions>();


            // 新たに要素のDictionary<string, object>でListを作成
            var createList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_MOTIONS);



            // Each entry pairs a start time with a motion id and keeps the payload's order. The
            // start times are not sorted here, and repeated motion ids are kept.
            for (int i = 0; i < createList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMyMobilityRecordedMotionListMotions MyMobilityRegisterMotionItems = new GetMyMobilityRecordedMotionListMotions();

                // Dictionary<string, object>を渡して、その要素を解析
                MyMobilityRegisterMotionItems.DeSerialize(createList[i]);

                // 解析した要素1個分を追加
                _myMobility_recordedMotionList_motionsData.Add(MyMobilityRegisterMotionItems);
            }
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

// 記録済みモーションリストのモーションデータ
public class GetMyMobilityRecordedMotionListMotions : Model 
{
    // コンストラクタ
    public GetMyMobilityRecordedMotionListMotions() 
    {
        
    }

    // 自身モビリティの記録済みモーションリスト
    public float myMobility_recordedMotionList_motions_motionStartTime { get; private set; }
    /// <summary>
    /// The start time is a float and the motion id an int, matching the two reads in DeSerialize.
    /// </summary>
    public int myMobility_recordedMotionList_motions_motion_Id { get; private set; }



    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // Leaf of the recorded-motion tree: it reads two values and parses no nested list.
        if (item != null)
        {
            myMobility_recordedMotionList_motions_motionStartTime
                = JsonObject
                .GetFloatForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_MOTIONS_MOTIONSTARTTIME);
            myMobility_recordedMotionList_motions_motion_Id
                = JsonObject
                .GetIntegerForKey(item, DefsJsonKey.MyMobility.MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_MOTIONS_MOTION_ID);
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
