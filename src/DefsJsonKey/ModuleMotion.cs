namespace DefsJsonKey{

	//リザルトデフォルトキー
	public class ModuleMotion{

		/*取得*/

		/// <summary>
		/// 登録モーション
		/// </summary>
		public static readonly string MODULE_REGISTERMOTION = "registerdMotion";

		/// <summary>
		/// モジュールID
		/// </summary>
		public static readonly string MOTION_ITEM_MODULE_ID = "moduleId";

		/// <summary>
		/// アクションID
		/// </summary>
		public static readonly string MOTION_ITEM_ACTION_ID = "actionId";

		/// <summary>
		/// モーションID
		/// </summary>
		public static readonly string MOTION_ITEM_MOTION_ID = "motionId";

		/// <summary>
		/// モーションデータ
		/// </summary>
		public static readonly string MOTION_ITEM_MOTION_MOTION_DATA = "motionData";

		/// <summary>
		/// ポーズID
		/// </summary>
		public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_ID = "poseId";

		/// <summary>
		/// ポーズパス
		/// </summary>
		public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_PATH = "posePath";

		/// <summary>
		/// ポーズデータ
		/// </summary>
		public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA = "poseData";

		/// <summary>
		/// ポーズデータキー時間
		/// </summary>
		public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA_TIME = "poseKeyTime";

		/// <summary>
		/// ポーズデータキー時の回転角
		/// </summary>
		public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA_VALUE = "poseKeyValue";

	}

}
