namespace DefsJsonKey{
    
    //リザルトデフォルトキー
    public class Module{
		/*取得*/

		/// <summary>
		/// モジュールNo
		/// </summary>
		public static readonly string MODULE_NEW_ID = "id";

		/// <summary>
		/// モジュールNo
		/// </summary>
		public static readonly string MODULE_ID = "moduleId";
        
        /// <summary>
        /// 制作ユーザID
        /// </summary>
        public static readonly string MODULE_CREATE_USER_ID = "createdUserId";
        
        /// <summary>
        /// 親モジュールID
        /// </summary>
        public static readonly string MODULE_PARENT_ID = "parentId";
        
		/// <summary>
		/// 親モジュルコアパーツID
		/// </summary>
		public static readonly string MODULE_COREPARTS_ID = "corePartsId";

        /// <summary>
        /// コアパーツカラー
        /// </summary>
        public static readonly string MODULE_COREPARTS_COLOR = "corePartsColor";
        
        /// <summary>
        /// コアパーツ名
        /// </summary>
        public static readonly string MODULE_COREPARTS_NAME = "corePartsName";
        
        /// <summary>
        /// コアパーツスケールX
        /// </summary>
        public static readonly string MODULE_COREPARTS_SCALE_X = "corePartsScaleX";
        
        /// <summary>
        /// コアパーツスケールY
        /// </summary>
        public static readonly string MODULE_COREPARTS_SCALE_Y = "corePartsScaleY";
        
        /// <summary>
        /// コアパーツスケールZ
        /// </summary>
        public static readonly string MODULE_COREPARTS_SCALE_Z = "corePartsScaleZ";

		/// <summary>
		/// 親部品にくっついている子アタッチメント名
		/// </summary>
		public static readonly string MODULE_PARENTPARTSCHILD_NAME = "moduleParentPartsChildName";

        /// <summary>
        /// モビルモX回転
        /// </summary>
        public static readonly string MODULE_MOBILMO_ROTATION_X = "mobilmoRotationX";
        
        /// <summary>
        /// モビルモY回転
        /// </summary>
        public static readonly string MODULE_MOBILMO_ROTATION_Y = "mobilmoRotationY";
        
        /// <summary>
        /// モビルモZ回転
        /// </summary>
        public static readonly string MODULE_MOBILMO_ROTATION_Z = "mobilmoRotationZ";
        
        /// <summary>
        /// モビルモモジュールリスト
        /// </summary>
        public static readonly string MODULE_CHILDPARTSLIST = "childPartsList";
        
        /// <summary>
        /// 子部品ID
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_ID = "childPartsId";
        
        /// <summary>
        /// オブジェクトの位置のX
        /// </summary>
        public static readonly string MODULE_CHILDOBJ_POSITION_X = "childObjPositionX";
        
        /// <summary>
        /// オブジェクトの位置のY
        /// </summary>
        public static readonly string MODULE_CHILDOBJ_POSITION_Y = "childObjPositionY";
        
        /// <summary>
        /// オブジェクトの位置のZ
        /// </summary>
        public static readonly string MODULE_CHILDOBJ_POSITION_Z = "childObjPositionZ";
        
        /// <summary>
        /// 子部品カラー
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_COLOR = "childPartsColor";
        
        /// <summary>
        /// 親部品ID
        /// </summary>
        public static readonly string MODULE_PARENTPARTS_ID = "parentPartsId";
        
        /// <summary>
		/// 子モジュール(部品)名
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_NAME = "childPartsName";
        
        /// <summary>
        /// 親部品名
        /// </summary>
        public static readonly string MODULE_PARENTPARTS_NAME = "parentPartsName";
        
        /// <summary>
        /// 親部品Joint番号
        /// </summary>
        public static readonly string MODULE_PARENTPARTS_JOINT_NO = "parentPartsJointNo";
        
        /// <summary>
        /// 子部品Joint番号
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_JOINT_NO = "childPartsJointNo";
        
        /// <summary>
        /// 子中心の回転角X
        /// </summary>
        public static readonly string MODULE_CHILDCENTER_ROTATION_X = "childCenterRotationX";
        
        /// <summary>
        /// 子中心の回転角Y
        /// </summary>
        public static readonly string MODULE_CHILDCENTER_ROTATION_Y = "childCenterRotationY";
        
        /// <summary>
        /// 子中心の回転角Z
        /// </summary>
        public static readonly string MODULE_CHILDCENTER_ROTATION_Z = "childCenterRotationZ";
        
        /// <summary>
        /// 子中心の座標X
        /// </summary>
        public static readonly string MODULE_CHILDCENTER_POSITION_X = "childCenterPositionX";
        
        /// <summary>
        /// 子中心の座標Y
        /// </summary>
        public static readonly string MODULE_CHILDCENTER_POSITION_Y = "childCenterPositionY";
        
        /// <summary>
        /// 子中心の座標Z
        /// </summary>
        public static readonly string MODULE_CHILDCENTER_POSITION_Z = "childCenterPositionZ";
        
        /// <summary>
        /// 子部品(モジュール)の座標X
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_POSITION_X = "childPartsPositionX";
        
        /// <summary>
        /// 子部品(モジュール)の座標Y
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_POSITION_Y = "childPartsPositionY";
        
        /// <summary>
        /// 子部品(モジュール)の座標Z
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_POSITION_Z = "childPartsPositionZ";
        
        /// <summary>
        /// 子部品(モジュール)の回転角X
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_ROTATION_X = "childPartsRotationX";
        
        /// <summary>
        /// 子部品(モジュール)の回転角Y
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_ROTATION_Y = "childPartsRotationY";
        
        /// <summary>
        /// 子部品(モジュール)の回転角Z
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_ROTATION_Z = "childPartsRotationZ";
        
        /// <summary>
        /// 子部品(モジュール)のスケールX
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_SCALE_X = "childPartsScaleX";
        
        /// <summary>
        /// 子部品(モジュール)のスケールY
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_SCALE_Y = "childPartsScaleY";
        
        /// <summary>
        /// 子部品(モジュール)のスケールZ
        /// </summary>
        public static readonly string MODULE_CHILDPARTS_SCALE_Z = "childPartsScaleZ";
        
        /// <summary>
        /// 子部品(モジュール)のリープ回転角X
        /// </summary>
        public static readonly string MODULE_CHILDLEAP_ROTATION_X = "childLeapRotationX";
        
        /// <summary>
        /// 子部品(モジュール)のリープ回転角Y
        /// </summary>
        public static readonly string MODULE_CHILDLEAP_ROTATION_Y = "childLeapRotationY";
        
        /// <summary>
        /// 子部品(モジュール)のリープ回転角Z
        /// </summary>
        public static readonly string MODULE_CHILDLEAP_ROTATION_Z = "childLeapRotationZ";
        
        /// <summary>
        /// リープ値
        /// </summary>
        public static readonly string MODULE_LEAP_FIXED = "leapFixed";
    }
    
}
