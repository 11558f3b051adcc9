/*
 * Supplies the literal JSON member names that other code uses to read and write parts types,
 * users, mobilities, motions, recordings, results and error payloads, with one class per kind of
 * payload. Every member is a public static readonly string whose value is a key, so callers refer
 * to a named constant instead of retyping the text. The classes hold no state besides these
 * strings, need no instance and require no order of calls. Many key texts repeat across classes,
 * and some repeat within one class, because the same member name occurs in several payloads or at
 * several depths. Only the text is fixed here: nothing in this file says where in a document a key
 * sits, so the object being read decides which constant applies.
 */
namespace DefsJsonKey
{
    /// <summary>
    /// Keys for a parts-type definition. These are static readonly rather than const, so their
    /// values are read at run time. That means they cannot be used as switch case labels or
    /// attribute arguments, and assemblies that reference them pick up a changed value without
    /// being recompiled.
    /// </summary>
    public class PartsType
    {
        /// <summary>
        /// The value is matched against the data exactly as written. Editing the text changes which
        /// member every caller reads or writes, so the data source and these constants must be
        /// changed together.
        /// </summary>
        public static readonly string PARTSTYPE_INFO = "partstype";
        public static readonly string PARTS_ID = "id";
        public static readonly string PARTS_NAME = "name";
        public static readonly string PARTS_DESCRIPTION = "description";
        public static readonly string PARTS_CATEGORY = "category";
        /// <summary>
        /// The mass through rotationSpeed keys all carry the PARTS_PARAMETER_ prefix, as does
        /// PARTS_PARAMETER_INFO below. Each axis-free parameter is its own key, so adding a
        /// parameter means adding both a constant here and the code that reads it.
        /// </summary>
        public static readonly string PARTS_PARAMETER_MASS = "mass";
        public static readonly string PARTS_PARAMETER_FORCE = "force";
        public static readonly string PARTS_PARAMETER_BOUNCE = "bounce";
        /// <summary>
        /// The float keys (floatForce, floatBounce, floatFriction) are separate texts from force,
        /// bounce and friction. A reader that needs both sets has to look up each key individually;
        /// neither set falls back to the other.
        /// </summary>
        public static readonly string PARTS_PARAMETER_FLOATFORCE = "floatForce";
        public static readonly string PARTS_PARAMETER_FLOATBOUNCE = "floatBounce";
        public static readonly string PARTS_PARAMETER_FLOATFRICTION = "floatFriction";
        public static readonly string PARTS_PARAMETER_FRICTION = "friction";
        public static readonly string PARTS_PARAMETER_ELASTICITYSPEED = "elasticitySpeed";
        public static readonly string PARTS_PARAMETER_ROTATIONSPEED = "rotationSpeed";
        /// <summary>
        /// The text is "parameter", not "parameters"; this is the key callers use for the parameter
        /// group.
        /// </summary>
        public static readonly string PARTS_PARAMETER_INFO = "parameter";
    }

    /// <summary>
    /// Keys for a recording: its id, its data, a start point given as three scalar keys, and a
    /// motions collection whose entries carry a start time and a motion id. The same texts appear
    /// among the recorded-motion keys of Mobility and MyMobility, so either set reads the same
    /// members.
    /// </summary>
    public class Recording
    {
        public static readonly string RECORDING_RECORDED_ID = "recordedId";
        public static readonly string RECORDING_RECORDED_DATA = "recordedData";
        /// <summary>
        /// The start point uses one key per axis instead of a single array or object key. Writing
        /// or reading a position therefore takes three lookups, one each for X, Y and Z.
        /// </summary>
        public static readonly string RECORDING_STARTPOINT_X = "startPointX";
        public static readonly string RECORDING_STARTPOINT_Y = "startPointY";
        public static readonly string RECORDING_STARTPOINT_Z = "startPointZ";
        public static readonly string RECORDING_MOTIONS_INFO = "motions";
        public static readonly string RECORDING_MOTIONS_MOTIONSTARTTIME = "motionStartTime";
        /// <summary>
        /// The text "motionId" is shared with several other constants in this namespace, including
        /// the registered-motion and Motion keys.
        /// </summary>
        public static readonly string RECORDING_MOTION_ID = "motionId";
    }

    /// <summary>
    /// Keys for a user record. Several texts here are also used elsewhere: "name" by PartsType and
    /// the mobility classes, "point" by the encounter keys, and "rank" and "rankupPoint" by
    /// EventHistory.
    /// </summary>
    public class User
    {
        // ユーザーID
        public static readonly string User_ID = "userId";
        // ユーザー名
        public static readonly string User_NAME = "name";
        // 国コード
        public static readonly string User_COUNTRY_NO = "countryNo";
        // 言語コード
        public static readonly string User_LANGUAGE_NO = "languageNo";
        // ランク
        public static readonly string User_RANK = "rank";
        // 現在ポイント
        public static readonly string User_POINT = "point";
        // 残ランクアップポイント
        public static readonly string User_RANKUP_POINT = "rankupPoint";
        // モビリティ作成数
        public static readonly string User_MOBILTY_COUNT = "mobiltyCount";
        // モビリティ真似数
        public static readonly string User_COPIED_COUNT = "copiedCount";
        // メインモビリティID
        public static readonly string User_MAIN_MOBID = "mainmobilityId";
        /// <summary>
        /// The start pose is split into six keys, three for position and three for rotation, one
        /// per axis. All six texts are distinct, so each value has to be read separately.
        /// </summary>
        public static readonly string User_START_POSITION_X = "startPositionX";
        public static readonly string User_START_POSITION_Y = "startPositionY";
        public static readonly string User_START_POSITION_Z = "startPositionZ";
        public static readonly string User_START_ROTATION_X = "startRotationX";
        public static readonly string User_START_ROTATION_Y = "startRotationY";
        public static readonly string User_START_ROTATION_Z = "startRotationZ";
    }

    /// <summary>
    /// Keys for a single mobility record. They cover reactions, a prize list, encounters,
    /// registered motions, recorded motions, a parts tree and the creating user. The
    /// recorded-motion texts equal Recording's, and the pose texts equal Motion's.
    /// </summary>
    public class Mobility
    {
        public static readonly string MOBILITY_MOBILITY_ID = "mobilityId";
        public static readonly string MOBILITY_DATE = "date";
        public static readonly string MOBILITY_NAME = "name";
        public static readonly string MOBILITY_SITUATION = "situation";
        public static readonly string MOBILITY_REACTION = "reaction";
        /// <summary>
        /// "allCount", "reactionType" and "count" are the reaction keys. Mobility has no
        /// reactionList key; that key is defined only in MyMobility.
        /// </summary>
        public static readonly string MOBILITY_REACTION_ALLCOUNT = "allCount";
        public static readonly string MOBILITY_REACTION_ITEMS_REACTIONTYPE = "reactionType";
        public static readonly string MOBILITY_REACTION_ITEMS_COUNT = "count";
        public static readonly string MOBILITY_DESCRIPTION = "description";
        /// <summary>
        /// The text is "prizedMasterIdList". EventHistory uses the singular "prizedMasterId", so
        /// the two cannot be swapped.
        /// </summary>
        public static readonly string MOBILITY_PRIZEDLIST = "prizedMasterIdList";
        public static readonly string MOBILITY_ENCOUNTLIST = "encountList";
        /// <summary>
        /// The value is "encountUserId". Matching uses this text, not the constant's name.
        /// </summary>
        public static readonly string MOBILITY_ENCOUNTLIST_ENCOUNTMOBILITY_ID = "encountUserId";
        public static readonly string MOBILITY_ENCOUNTLIST_POINT = "point";
        public static readonly string MOBILITY_ENCOUNTLIST_ENCOUNT_TIME = "encountTime";
        /// <summary>
        /// Compare against this constant rather than a retyped literal, because the key has to
        /// match the data exactly, and here it is "registerdMotionList".
        /// </summary>
        public static readonly string MOBILITY_REGISTERMOTIONLIST = "registerdMotionList";
        public static readonly string MOBILITY_REGISTERMOTIONLIST_MOTION_ID = "motionId";
        public static readonly string MOBILITY_REGISTERMOTIONLIST_MOTIONDATA = "motionData";
        /// <summary>
        /// The pose constants in this class carry an ITEMS_REGISTERDMOTIONLIST prefix while the
        /// list keys above do not. Only the text matters, and it equals the pose keys in
        /// MyMobility, Nearmob and Motion.
        /// </summary>
        public static readonly string MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_ID = "poseId";
        public static readonly string MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_PATH = "posePath";
        public static readonly string MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA = "poseData";
        /// <summary>
        /// "poseKeyTime" and "poseKeyValue" are two separate keys, so a time and its value are read
        /// by two lookups.
        /// </summary>
        public static readonly string MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_TIME = "poseKeyTime";
        public static readonly string MOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_VALUE = "poseKeyValue";
        /// <summary>
        /// The text "recordedMotionList" matches MyMobility's key. Nearmob uses "recordedMotion"
        /// instead, so this constant does not read nearby-mobility data.
        /// </summary>
        public static readonly string MOBILITY_RECORDEDMOTIONLIST = "recordedMotionList";
        public static readonly string MOBILITY_RECORDEDMOTIONLIST_RECORDED_ID = "recordedId";
        public static readonly string MOBILITY_RECORDEDMOTIONLIST_RECORDED_DATA = "recordedData";
        public static readonly string MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_X = "startPointX";
        public static readonly string MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_Y = "startPointY";
        public static readonly string MOBILITY_RECORDEDMOTIONLIST_STARTPOINT_Z = "startPointZ";
        public static readonly string MOBILITY_RECORDEDMOTIONLIST_MOTIONS = "motions";
        public static readonly string MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTIONSTARTTIME = "motionStartTime";
        public static readonly string MOBILITY_RECORDEDMOTIONLIST_MOTIONS_MOTION_ID = "motionId";
        public static readonly string MOBILITY_PARENT_ID = "parentId";
        /// <summary>
        /// The parts keys are a corePartsId plus, for childPartsList entries, a child id, a parent
        /// id and one joint number for each side.
        /// </summary>
        public static readonly string MOBILITY_COREPARTS_ID = "corePartsId";
        public static readonly string MOBILITY_CHILDPARTSLIST_CHILDPARTS_ID = "childPartsId";
        public static readonly string MOBILITY_CHILDPARTSLIST_PARENTPARTS_ID = "parentPartsId";
        public static readonly string MOBILITY_CHILDPARTSLIST_PARENTPARTSJOINT_NO = "parentPartsJointNo";
        /// <summary>
        /// The text is "childPartsJointNo", the same as the child joint keys in MyMobility and
        /// Nearmob, so any of these constants reads the same member.
        /// </summary>
        public static readonly string MOBILITY_CHILDPARTSLIST_CHILDPARTSJPOINT_NO = "childPartsJointNo";
        /// <summary>
        /// The list key is declared after its member keys. Each initializer is a literal and none
        /// depends on another, so the declaration order has no effect on the values.
        /// </summary>
        public static readonly string MOBILITY_CHILDPARTSLIST = "childPartsList";
        /// <summary>
        /// The creator keys are id, name and rank. MyMobility uses the same three texts, while
        /// Nearmob defines only id and name.
        /// </summary>
        public static readonly string MOBILITY_CREATEDUSER_ID = "createdUserId";
        public static readonly string MOBILITY_CREATEDUSER_NAME = "createdUserName";
        public static readonly string MOBILITY_CREATEDUSER_RANK = "createdUserRank";
    }
    /// <summary>
    /// Keys for the user's own mobility list: "count" and "items" at the top, then keys for each
    /// item. It repeats Mobility's texts and adds several more: reactionList, a registered-motion
    /// mobilityId, the core part's name, color and scale, and transform and module keys for each
    /// child part.
    /// </summary>
    public class MyMobility
    {
        /// <summary>
        /// MYMOBILITY_COUNT and MYMOBILITY_REACTION_ITEMS_COUNT both have the text "count". A
        /// lookup by text alone cannot tell them apart; the object being read decides which is
        /// meant.
        /// </summary>
        public static readonly string MYMOBILITY_COUNT = "count";
        public static readonly string MYMOBILITY_ITEMS = "items";
        public static readonly string MYMOBILITY_ITEMS_MOBILITY_ID = "mobilityId";
        public static readonly string MYMOBILITY_ITEMS_DATE = "date";
        public static readonly string MYMOBILITY_ITEMS_NAME = "name";
        public static readonly string MYMOBILITY_ITEMS_SITUATION = "situation";
        public static readonly string MYMOBILITY_ITEMS_REACTION = "reaction";
        public static readonly string MYMOBILITY_ITEMS_REACTION_ALLCOUNT = "allCount";
        /// <summary>
        /// "reactionList" is defined only here among the mobility classes. Nearmob has reaction
        /// type and count keys but no list key.
        /// </summary>
        public static readonly string MYMOBILITY_ITEMS_REACTIONLIST = "reactionList";
        public static readonly string MYMOBILITY_REACTION_ITEMS_REACTIONTYPE = "reactionType";
        public static readonly string MYMOBILITY_REACTION_ITEMS_COUNT = "count";
        public static readonly string MYMOBILITY_ITEMS_DESCRIPTION = "description";
        public static readonly string MYMOBILITY_ITEMS_PRIZEDLIST = "prizedMasterIdList";
        public static readonly string MYMOBILITY_ITEMS_ENCOUNTLIST = "encountList";
        public static readonly string MYMOBILITY_ITEMS_ENCOUNTLIST_ENCOUNTMOBILITY_ID = "encountUserId";
        public static readonly string MYMOBILITY_ITEMS_ENCOUNTLIST_POINT = "point";
        public static readonly string MYMOBILITY_ENCOUNTLIST_ENCOUNT_TIME = "encountTime";
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST = "registerdMotionList";
        /// <summary>
        /// The text "mobilityId" equals MYMOBILITY_ITEMS_MOBILITY_ID, so both constants read the
        /// same member name, each inside its own object.
        /// </summary>
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOBILITY_ID = "mobilityId";
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_ID = "motionId";
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTIONDATA = "motionData";
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_ID = "poseId";
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_PATH = "posePath";
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA = "poseData";
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_TIME = "poseKeyTime";
        public static readonly string MYMOBILITY_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_VALUE = "poseKeyValue";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST = "recordedMotionList";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_RECORDED_ID = "recordedId";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_RECORDED_DATA = "recordedData";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_X = "startPointX";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Y = "startPointY";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Z = "startPointZ";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_MOTIONS = "motions";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_MOTIONS_MOTIONSTARTTIME = "motionStartTime";
        public static readonly string MYMOBILITY_ITEMS_RECORDEDMOTIONLIST_MOTIONS_MOTION_ID = "motionId";
        public static readonly string MYMOBILITY_ITEMS_PARENT_ID = "parentId";
        public static readonly string MYMOBILITY_ITEMS_COREPARTS_ID = "corePartsId";
        /// <summary>
        /// The core part has a name, a color and three scale keys, one per axis. Mobility defines
        /// only corePartsId.
        /// </summary>
        public static readonly string MYMOBILITY_ITEMS_COREPARTS_NAME = "corePartsName";
        public static readonly string MYMOBILITY_ITEMS_COREPARTS_COLOR = "corePartsColor";
        public static readonly string MYMOBILITY_ITEMS_COREPARTS_SCALE_X = "corePartsScaleX";
        public static readonly string MYMOBILITY_ITEMS_COREPARTS_SCALE_Y = "corePartsScaleY";
        public static readonly string MYMOBILITY_ITEMS_COREPARTS_SCALE_Z = "corePartsScaleZ";
        /// <summary>
        /// moduleId and partsType are declared before the childPartsList key itself. Declaration
        /// order has no effect on these literal values.
        /// </summary>
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_ID = "moduleId";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_PARTS_TYPE = "partsType";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST = "childPartsList";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ID = "childPartsId";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTS_ID = "parentPartsId";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTSJOINT_NO = "parentPartsJointNo";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTSJOINT_NO = "childPartsJointNo";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTPARTS_NAME = "parentPartsName";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_NAME = "childPartsName";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_TYPE = "childPartsType";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_COLOR = "childPartsColor";
        /// <summary>
        /// The child transform keys come as five axis triples: childObjPosition, childLeapRotation,
        /// childPartsPosition, childPartsRotation and childPartsScale. Each axis has its own key.
        /// </summary>
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_X = "childObjPositionX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Y = "childObjPositionY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Z = "childObjPositionZ";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_X = "childLeapRotationX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Y = "childLeapRotationY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Z = "childLeapRotationZ";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_X = "childPartsPositionX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Y = "childPartsPositionY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Z = "childPartsPositionZ";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_X = "childPartsRotationX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Y = "childPartsRotationY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Z = "childPartsRotationZ";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_X = "childPartsScaleX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Y = "childPartsScaleY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Z = "childPartsScaleZ";
        /// <summary>
        /// The module keys come as four axis triples: moduleScale, moduleCenter, moduleLeap and
        /// moduleRoll. Nearmob defines the same twelve texts.
        /// </summary>
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_X = "moduleScaleX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Y = "moduleScaleY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Z = "moduleScaleZ";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_X = "moduleCenterX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_Y = "moduleCenterY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULECENTER_Z = "moduleCenterZ";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_X = "moduleLeapX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_Y = "moduleLeapY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULELEAP_Z = "moduleLeapZ";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_X = "moduleRollX";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_Y = "moduleRollY";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_MODULEROLL_Z = "moduleRollZ";
        /// <summary>
        /// parentModuleId and jointChildPartsName are defined both here and in Nearmob, but not in
        /// Mobility.
        /// </summary>
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_PARENTMODULE_ID = "parentModuleId";
        public static readonly string MYMOBILITY_ITEMS_CHILDPARTSLIST_JOINTCHILDPARTS_NAME = "jointChildPartsName";
        /// <summary>
        /// The creator texts are the same as Mobility's.
        /// </summary>
        public static readonly string MYMOBILITY_ITEMS_CREATEDUSER_ID = "createdUserId";
        public static readonly string MYMOBILITY_ITEMS_CREATEDUSER_NAME = "createdUserName";
        public static readonly string MYMOBILITY_ITEMS_CREATEDUSER_RANK = "createdUserRank";
    }

    /// <summary>
    /// Keys for the nearby-mobility list. Most texts equal MyMobility's, but some differ: the
    /// recorded-motion key is "recordedMotion", its entries have "recordedDate" and startRotate
    /// keys, motion entries use "motionNum", there is no reactionList key, and there is no creator
    /// rank key. Code shared between MyMobility and Nearmob parsing must not assume identical keys.
    /// </summary>
    public class Nearmob
    {
        public static readonly string NEARMOB_COUNT = "count";
        public static readonly string NEARMOB_ITEMS = "items";
        public static readonly string NEARMOB_ITEMS_MOBILITY_ID = "mobilityId";
        public static readonly string NEARMOB_ITEMS_DATE = "date";
        public static readonly string NEARMOB_ITEMS_NAME = "name";
        public static readonly string NEARMOB_ITEMS_SITUATION = "situation";
        public static readonly string NEARMOB_ITEMS_REACTION = "reaction";
        public static readonly string NEARMOB_ITEMS_REACTION_ALLCOUNT = "allCount";
        /// <summary>
        /// These reaction texts equal MyMobility's, although the constant names differ.
        /// </summary>
        public static readonly string NEARMOB_ITEMS_REACTION_ITEMS_REACTIONTYPE = "reactionType";
        public static readonly string NEARMOB_ITEMS_REACTION_ITEMS_COUNT = "count";
        public static readonly string NEARMOB_ITEMS_DESCRIPTION = "description";
        public static readonly string NEARMOB_ITEMS_PRIZEDLIST = "prizedMasterIdList";
        public static readonly string NEARMOB_ITEMS_ENCOUNTLIST = "encountList";
        public static readonly string NEARMOB_ITEMS_ENCOUNTLIST_ENCOUNTMOBILITY_ID = "encountUserId";
        public static readonly string NEARMOB_ITEMS_ENCOUNTLIST_POINT = "point";
        public static readonly string NEARMOB_ITEMS_ENCOUNTLIST_ENCOUNT_TIME = "encountTime";
        /// <summary>
        /// The registered-motion texts, including "registerdMotionList" and the pose keys, are the
        /// same as in MyMobility.
        /// </summary>
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST = "registerdMotionList";
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOBILITY_ID = "mobilityId";
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_ID = "motionId";
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA = "motionData";
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_ID = "poseId";
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_PATH = "posePath";
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA = "poseData";
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_TIME = "poseKeyTime";
        public static readonly string NEARMOB_ITEMS_REGISTERDMOTIONLIST_MOTION_DATA_POSE_DATA_VALUE = "poseKeyValue";
        /// <summary>
        /// The text is "recordedMotion", not "recordedMotionList" as in Mobility and MyMobility, so
        /// the constants are not interchangeable.
        /// </summary>
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST = "recordedMotion";
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_RECORDED_ID = "recordedId";
        /// <summary>
        /// The text is "recordedDate". The other classes use "recordedData", so a lookup with one
        /// text does not find the other.
        /// </summary>
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_RECORDED_DATE = "recordedDate";
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_X = "startPointX";
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Y = "startPointY";
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTPOINT_Z = "startPointZ";
        /// <summary>
        /// The startRotate X, Y and Z keys are defined only in this class. The other recording key
        /// sets have a start point but no start rotation.
        /// </summary>
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_X = "startRotateX";
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_Y = "startRotateY";
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_STARTROTATE_Z = "startRotateZ";
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_MOTIONS = "motions";
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_MOTIONS_MOTIONSTARTTIME = "motionStartTime";
        /// <summary>
        /// Motion entries here use "motionNum" for what the other classes key as "motionId"
        /// alongside "motionStartTime".
        /// </summary>
        public static readonly string NEARMOB_ITEMS_RECORDEDMOTIONLIST_MOTIONS_MOTION_NUM = "motionNum";
        public static readonly string NEARMOB_ITEMS_PARENT_ID = "parentId";
        public static readonly string NEARMOB_ITEMS_COREPARTS_ID = "corePartsId";
        public static readonly string NEARMOB_ITEMS_COREPARTS_NAME = "corePartsName";
        public static readonly string NEARMOB_ITEMS_COREPARTS_COLOR = "corePartsColor";
        public static readonly string NEARMOB_ITEMS_COREPARTS_SCALE_X = "corePartsScaleX";
        public static readonly string NEARMOB_ITEMS_COREPARTS_SCALE_Y = "corePartsScaleY";
        public static readonly string NEARMOB_ITEMS_COREPARTS_SCALE_Z = "corePartsScaleZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST = "childPartsList";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_ID = "childPartsId";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_PARENTPARTS_ID = "parentPartsId";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_PARENTPARTSJOINT_NO = "parentPartsJointNo";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTSJOINT_NO = "childPartsJointNo";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_PARENTPARTS_NAME = "parentPartsName";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_NAME = "childPartsName";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_TYPE = "childPartsType";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_COLOR = "childPartsColor";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_X = "childObjPositionX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Y = "childObjPositionY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDOBJ_POSITION_Z = "childObjPositionZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_X = "childLeapRotationX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Y = "childLeapRotationY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDLEAP_ROTATION_Z = "childLeapRotationZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_X = "childPartsPositionX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Y = "childPartsPositionY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_POSITION_Z = "childPartsPositionZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_X = "childPartsRotationX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Y = "childPartsRotationY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_ROTATION_Z = "childPartsRotationZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_X = "childPartsScaleX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Y = "childPartsScaleY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_CHILDPARTS_SCALE_Z = "childPartsScaleZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULE_SCALE_X = "moduleScaleX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Y = "moduleScaleY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULE_SCALE_Z = "moduleScaleZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULECENTER_X = "moduleCenterX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULECENTER_Y = "moduleCenterY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULECENTER_Z = "moduleCenterZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULELEAP_X = "moduleLeapX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULELEAP_Y = "moduleLeapY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULELEAP_Z = "moduleLeapZ";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULEROLL_X = "moduleRollX";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULEROLL_Y = "moduleRollY";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULEROLL_Z = "moduleRollZ";
        /// <summary>
        /// The text "partsType" equals MYMOBILITY_ITEMS_CHILDPARTSLIST_PARTS_TYPE, although the
        /// constant name differs.
        /// </summary>
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_PARTSTYPE = "partsType";
        /// <summary>
        /// Only the creator id and name are defined here; Nearmob has no createdUserRank key.
        /// </summary>
        public static readonly string NEARMOB_ITEMS_CREATEDUSER_ID = "createdUserId";
        public static readonly string NEARMOB_ITEMS_CREATEDUSER_NAME = "createdUserName";
        /// <summary>
        /// The module and joint keys are declared after the creator keys. Because every initializer
        /// is a literal, this order has no effect on the values.
        /// </summary>
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_MODULE_ID = "moduleId";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_PARENTMODULE_ID = "parentModuleId";
        public static readonly string NEARMOB_ITEMS_CHILDPARTSLIST_JOINTCHILDPARTS_NAME = "jointChildPartsName";
    }

    /// <summary>
    /// Keys for a single motion item. Every text equals the registered-motion keys in MyMobility
    /// and Nearmob, so a parser for one motion can use either set. The initializers written on
    /// continuation lines behave the same as the one-line form.
    /// </summary>
    public class Motion
    {
        public static readonly string MOTION_ITEM_MOBILITY_ID
                        = "mobilityId";
        public static readonly string MOTION_ITEM_MOTION_ID
                        = "motionId";
        public static readonly string MOTION_ITEM_MOTION_MOTION_DATA
                        = "motionData";
        public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_ID
                        = "poseId";
        public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_PATH
                        = "posePath";
        public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA
                        = "poseData";
        public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA_TIME
                        = "poseKeyTime";
        public static readonly string MOTION_ITEM_MOTION_MOTION_DATA_POSE_DATA_VALUE
                        = "poseKeyValue";
    }

    /// <summary>
    /// The single key "recordedId" has the same text as Recording.RECORDING_RECORDED_ID.
    /// </summary>
    public class PostRecording
    {
        public static readonly string RECORDED_ID = "recordedId";
    }

    /// <summary>
    /// Keys for a result block: the "result" key plus "code", "message" and "status".
    /// </summary>
    public class Result
    {
        public static readonly string RESULT_INFO = "result";
        public static readonly string RESULT_CODE = "code";
        public static readonly string RESULT_MESSAGE = "message";
        public static readonly string RESULT_STATUS = "status";
    }

    /// <summary>
    /// The text "items" also appears as MYMOBILITY_ITEMS and NEARMOB_ITEMS. "item" is the singular
    /// form and is a separate key.
    /// </summary>
    public class ItemData
    {
        public static readonly string ITEMDATA_INFO = "item";
        public static readonly string ITEMS_INFO = "items";
    }

    /// <summary>
    /// The texts "error_code" and "error_message" use underscores, while Result uses "code" and
    /// "message". A lookup with one pair does not find members named with the other.
    /// </summary>
    public class ErrorCode
    {
        public static readonly string ERROR_CODE = "error_code";
        public static readonly string ERROR_MESSAGE = "error_message";
    }

    /// <summary>
    /// "rank" and "rankupPoint" share their texts with User_RANK and User_RANKUP_POINT.
    /// "prizedMasterId" is singular, unlike the mobility classes' "prizedMasterIdList".
    /// </summary>
    public class EventHistory
    {
        public static readonly string EVENT_RANK = "rank";
        public static readonly string EVENT_RANKUPPOINT = "rankupPoint";
        public static readonly string EVENT_PRIZEDMASTER_ID = "prizedMasterId";
    }
}
