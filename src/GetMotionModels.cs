/*
 * Parses a nested motion payload into a four-level tree of models. GetMotionBase holds a mobility
 * id and its motions, each GetMotionModel holds timed motion data, each GetMotionDataModel names a
 * pose and holds its keyframes, and each GetPoseDataModel holds one time/value pair. Every
 * DeSerialize reads its own scalar fields and then replaces its child list with a fresh one. It
 * then builds one child per dictionary in the nested list and passes that dictionary to the
 * child's DeSerialize, so a single call on the root fills the whole tree top-down.
 */
using System.Collections.Generic;

/// <summary>
/// Root of the motion tree; one call to its DeSerialize parses every level below it.
/// </summary>
public class GetMotionBase : Model 
{
    // コンストラクタ
    public GetMotionBase() 
    {
        
    }

    // モビリティのPreID
    public int mobility_Id { get; private set; }
    // モーションのデータ(配列)
    public List<GetMotionModel> motionList { get; private set; }

    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // With a null item nothing is assigned, so on a fresh instance mobility_Id stays 0 and
        // motionList stays null rather than empty.
        if (item != null)
        {
            // The motion array that follows is read from the shared ItemData.ITEMS_INFO key, not
            // from a key in the Motion group used for this id.
            mobility_Id
                = JsonObject
                .GetIntegerForKey(item, DefsJsonKey.Motion.MOTION_ITEM_MOBILITY_ID);

            // modelをインスタンス化
            motionList = new List<GetMotionModel>();



            // 新たに要素のDictionary<string, object>でListを作成
            var createList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.ItemData.ITEMS_INFO);



            // Each entry becomes one GetMotionModel at the same position. For example, a list of
            // two dictionaries gives motionList.Count == 2, while an empty list leaves motionList
            // empty but not null. Duplicate motion ids are kept as separate entries.
            for (int i = 0; i < createList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMotionModel objectData1 = new GetMotionModel();

                // Dictionary<string, object>を渡して、その要素を解析
                objectData1.DeSerialize(createList[i]);

                // 解析した要素1個分を追加
                motionList.Add(objectData1);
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
/// Middle level of the tree: one motion and the list of motion data entries it is made of.
/// </summary>
public class GetMotionModel : Model 
{
    // コンストラクタ
    public GetMotionModel() 
    {
        
    }

    // モーションのPreID
    public int motion_Id { get; private set; }
    // 各タイミングのモーションデータ(配列)
    public List<GetMotionDataModel> motionDataList { get; private set; }

    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // Calling DeSerialize again with a non-null item discards the previous motionDataList and
        // builds a new one. References held to the old list no longer reflect this model.
        if (item != null)
        {
            motion_Id
                = JsonObject
                .GetIntegerForKey(item, DefsJsonKey.Motion.MOTION_ITEM_MOTION_ID);

            // modelをインスタンス化
            motionDataList = new List<GetMotionDataModel>();


            // 新たに要素のDictionary<string, object>でListを作成
            var createList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.Motion.MOTION_ITEM_MOTION_MOTION_DATA);



            // Because each entry recurses into GetMotionDataModel, all of one entry's pose
            // keyframes are parsed before the loop moves on to the next entry.
            for (int i = 0; i < createList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetMotionDataModel objectData1 = new GetMotionDataModel();

                // Dictionary<string, object>を渡して、その要素を解析
                objectData1.DeSerialize(createList[i]);

                // 解析した要素1個分を追加
                motionDataList.Add(objectData1);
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
/// One pose inside a motion, identified by id and path, with the keyframes at which it occurs.
/// </summary>
public class GetMotionDataModel : Model 
{
    // コンストラクタ
    public GetMotionDataModel() 
    {
        
    }

    // ポーズのPreID
    public int motionData_pose_Id { get; private set; }
    // ポーズの名前用のパス
    public string motionData_pose_Path { get; private set; }
    // ポーズの存在する時間のデータ(配列)
    public List<GetPoseDataModel> motionData_poseData { get; private set; }

    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            motionData_pose_Id
                = JsonObject
                .GetIntegerForKey(item, DefsJsonKey.Motion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_ID);
            // The path is kept as the raw string from the payload; nothing here checks or resolves
            // it.
            motionData_pose_Path
                = JsonObject
                .GetStringForKey(item, DefsJsonKey.Motion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_PATH);

            // modelをインスタンス化
            motionData_poseData = new List<GetPoseDataModel>();


            // 新たに要素のDictionary<string, object>でListを作成
            var createList = JsonObject
                .GetListJsonDicForKey(item, DefsJsonKey.Motion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA);



            // For instance, three keyframe dictionaries give three GetPoseDataModel entries in the
            // order the payload lists them. The times are not sorted or deduplicated.
            for (int i = 0; i < createList.Count; i++)
            {
                // 新たに1行分modelをインスタンス化
                GetPoseDataModel objectData1 = new GetPoseDataModel();

                // Dictionary<string, object>を渡して、その要素を解析
                objectData1.DeSerialize(createList[i]);

                // 解析した要素1個分を追加
                motionData_poseData.Add(objectData1);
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
/// Leaf of the motion tree: it parses no nested list and only stores one time and one value.
/// </summary>
public class GetPoseDataModel : Model 
{
    // コンストラクタ
    public GetPoseDataModel() 
    {
        
    }

    // ポーズが存在する時間
    public float motionData_poseData_poseKeyTime { get; private set; }
    // 参照するshapeKeyの値
    public float motionData_poseData_poseKeyValue { get; private set; }


    // !----モーションデータの解析
    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // Both numbers are kept as float, unlike the int keyframe values of
            // GetMyMobilityRegisterMotionListPoseData.
            motionData_poseData_poseKeyTime
                = JsonObject
                .GetFloatForKey(item, DefsJsonKey.Motion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA_TIME);
            motionData_poseData_poseKeyValue
                = JsonObject
                .GetFloatForKey(item, DefsJsonKey.Motion.MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA_VALUE);
        }
    }

    // !----モーションデータのシリアライズ
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
