namespace DefsJsonKey{
    
    //リザルトデフォルトキー
    public class Champion{
        
		/*----------------------取得Champion--------------------*/
		/// <summary>
		///  Championはitemsの配列です。
		/// </summary>
		public static readonly string CHAMPION_ITEM = "items";

		/// <summary>
		/// PrizedMasterId
		/// </summary>
		public static readonly string CHAMPION_ITEM_PRIZED_TYPE = "prizedMasterId";

		/// <summary>
		/// Event
		/// </summary>
		public static readonly string CHAMPION_ITEM_EVENT = "event";

		/// <summary>
		/// UserName.
		/// </summary>
		public static readonly string CHAMPION_ITEM_USER_NAME = "userName";

		/// <summary>
		/// Point
		/// </summary>
		public static readonly string CHAMPION_ITEM_POINT = "point";

		/// <summary>
		/// Time
		/// </summary>
		public static readonly string CHAMPION_ITEM_TIME = "time";

		/// <summary>
		/// PrizedDate.
		/// </summary>
		public static readonly string CHAMPION_ITEM_PRIZED_DATE = "prizedDate";
		
		/// <summary>
		/// Country.
		/// </summary>
		public static readonly string CHAMPION_ITEM_USER_COUNTRY = "country";
		
		/// <summary>
		/// Rank.
		/// </summary>
		public static readonly string CHAMPION_ITEM_USER_RANK = "rank";

		/// <summary>
		/// Score
		/// </summary>
		public static readonly string CHAMPION_ITEM_USER_SCORE = "score";

		/// <summary>
		/// UserRank
		/// </summary>
		public static readonly string CHAMPION_ITEM_CREATEUSER_RANK = "createdUserRank";
		
		/// <summary>
		/// Mobility
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY = "mobility";
		
		/// <summary>
		/// MobilityId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_MOBILITY_ID = "mobilityId";
		
		/// <summary>
		/// Date
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_DATE = "date";

		/// <summary>
		/// Name
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_NAME = "name";
		
		/// <summary>
		/// Situation
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_SITUATION = "situation";
		
		/// <summary>
		/// Description
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_DESCRIPTION = "description";
		
		/// <summary>
		/// CopiedCount
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_COPIED_COUNT = "copiedCount";
		
		/// <summary>
		/// ParentId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_PARENT_ID = "parentId";
		
		/// <summary>
		/// CorePartsId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CORE_PARTS_ID = "corePartsId";
		
		/// <summary>
		/// CorePartsColor
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CORE_PARTS_COLOR = "corePartsColor";
		
		/// <summary>
		/// CorePartsScaleX
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CORE_PARTS_SCALE_X = "corePartsScaleX";
		
		/// <summary>
		/// CorePartsScaleY
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CORE_PARTS_SCALE_Y = "corePartsScaleY";
		
		/// <summary>
		/// CorePartsScaleZ
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CORE_PARTS_SCALE_Z = "corePartsScaleZ";
		
		/// <summary>
		/// CorePartsName
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CORE_PARTS_NAME = "corePartsName";
		
		/// <summary>
		/// CreatedUserId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CREATED_USER_ID = "createdUserId";

		/// <summary>
		/// Reaction
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REACTION = "reaction";
		
		/// <summary>
		/// AllCount
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REACTION_ALL_COUNT = "allCount";
		
		/// <summary>
		/// Reactions
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REACTION_REACTIONS = "reactions";
		
		/// <summary>
		/// ReactionType
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REACTION_REACTIONS_REACTION_TYPE = "reactionType";
		
		/// <summary>
		/// Count
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REACTION_REACTIONS_COUNT = "count";

		/// <summary>
		/// PrizedMasterIdList
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_PRIZEDLIST = "prizedMasterIdList";

		/// <summary>
		/// EncountList
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_ENCOUNTLIST = "encountList";
		
		/// <summary>
		/// EncountUserId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_ENCOUNTLIST_ENCOUNTUSER_ID = "encountUserId";
		
		/// <summary>
		/// EncountPoint
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_ENCOUNTLIST_POINT = "point";
		
		/// <summary>
		/// Encounttime
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_ENCOUNTLIST_ENCOUNT_TIME = "encountTime";

		/// <summary>
		/// RegisterdMotionList
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST = "registerdMotionList";
		
		/// <summary>
		/// MotionId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTION_ID = "motionId";
		
		/// <summary>
		/// MotionData
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA = "motionData";
		
		/// <summary>
		/// PoseId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA_POSE_ID = "poseId";
		
		/// <summary>
		/// PoseData
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA_POSEDATA = "poseData";
		
		/// <summary>
		/// PoseKeyTime
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA_POSEDATA_POSEKEY_TIME = "poseKeyTime";
		
		/// <summary>
		/// PoseKeyValue
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_REGISTERDMOTIONLIST_MOTIONDATA_POSEDATA_POSEKEY_VALUE = "poseKeyValue";

		/// <summary>
		/// RecordedMotionList
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST = "recordedMotionList";
		
		/// <summary>
		/// RecordedId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_RECORDED_ID = "recordedId";
		
		/// <summary>
		/// RecordedDate
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_RECORDED_DATE = "recordedDate";
		
		/// <summary>
		/// StartPointX
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_X = "startPointX";
		
		/// <summary>
		/// StartPointY
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_Y = "startPointY";
		
		/// <summary>
		/// StartPointZ
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_Z = "startPointZ";
		
		/// <summary>
		/// Motions
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_MOTIONS = "motions";
		
		/// <summary>
		/// MotionStartTime
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTIONSTARTTIME = "motionStartTime";
		
		/// <summary>
		/// MotionId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTION_ID = "motionId";

		/// <summary>
		/// ChildPartsList.
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST = "childPartsList";
		
		/// <summary>
		/// ChildPartsId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST_CHILDPARTS_ID = "childPartsId";
		
		/// <summary>
		/// ParentPartsId
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST_PARENTPARTS_ID = "parentPartsId";
		
		/// <summary>
		/// ParentPartsJointNo
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST_PARENTPARTSJOINT_NO = "parentPartsJointNo";
		
		/// <summary>
		/// ChildPartsJointNo
		/// </summary>
		public static readonly string CHAMPION_ITEM_MOBILITY_CHILDPARTSLIST_CHILDPARTSJOINT_NO = "childPartsJointNo";

		/// <summary>
		/// ParentPartsName
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_PARENTPARTS_NAME = "parentPartsName";
		
		/// <summary>
		/// ChildPartsName
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_NAME = "childPartsName";
		
		/// <summary>
		/// ChildPartsType
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_TYPE = "partsType";
		
		/// <summary>
		/// ChildPartsColor
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_COLOR = "childPartsColor";
		
		/// <summary>
		/// ChildObjPositionX
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_X = "childObjPositionX";
		
		/// <summary>
		/// ChildObjPositionY
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Y = "childObjPositionY";
		
		/// <summary>
		/// ChildObjPositionZ
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Z = "childObjPositionZ";
		
		/// <summary>
		/// ChildLeapRotationX
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_X = "childLeapRotationX";
		
		/// <summary>
		/// ChildLeapRotationY
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Y = "childLeapRotationY";
		
		/// <summary>
		/// ChildLeapRotationZ
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Z = "childLeapRotationZ";
		
		/// <summary>
		/// ChildPartsPositionX
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_X = "childPartsPositionX";
		
		/// <summary>
		/// ChildPartsPositionY
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Y = "childPartsPositionY";
		
		/// <summary>
		/// ChildPartsPositionZ
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Z = "childPartsPositionZ";
		
		/// <summary>
		/// ChildPartsRotationX
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_X = "childPartsRotationX";
		
		/// <summary>
		/// ChildPartsRotationY
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Y = "childPartsRotationY";
		
		/// <summary>
		/// ChildPartsRotationZ
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Z = "childPartsRotationZ";
		
		/// <summary>
		/// ChildPartsScaleX
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_X = "childPartsScaleX";
		
		/// <summary>
		/// ChildPartsScaleY
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Y = "childPartsScaleY";
		
		/// <summary>
		/// ChildPartsScaleZ
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Z = "childPartsScaleZ";
		
		/// <summary>
		/// ModuleScaleX
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULE_SCALE_X = "moduleScaleX";
		
		/// <summary>
		/// ModuleScaleY
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Y = "moduleScaleY";
		
		/// <summary>
		/// ModuleScaleZ
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Z = "moduleScaleZ";

		/// <summary>
		/// ModuleCenterX
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULECENTER_X = "moduleCenterX";
		
		/// <summary>
		/// ModuleCenterY
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULECENTER_Y = "moduleCenterY";
		
		/// <summary>
		/// ModuleCenterZ
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULECENTER_Z = "moduleCenterZ";

		/// <summary>
		/// ModuleLeapX
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULELEAP_X = "moduleLeapX";
		
		/// <summary>
		/// ModuleLeapY
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULELEAP_Y = "moduleLeapY";
		
		/// <summary>
		/// ModuleLeapZ
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULELEAP_Z = "moduleLeapZ";
		
		/// <summary>
		/// PartsType
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_PARTSTYPE = "partsType";

		/// <summary>
		/// CreatedUserId
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CREATEDUSER_ID = "createdUserId";

		/// <summary>
		/// ModuleId
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_MODULE_ID = "moduleId";

		/// <summary>
		/// ParentModuleLId
		/// </summary>
		public static readonly string CHAMPION_ITEMS_CHILDPARTSLIST_PARENTMODULE_ID = "parentModuleId";
    }
}
