namespace DefsJsonKey
{
    #region notiece_list
    /// <summary>
    /// Key strings for one notice entry; lookups match JSON field names exactly, so each value must
    /// follow the server's spelling and case.
    /// </summary>
    public class NoticeDetail
    {
        /// <summary>
        /// Feed.FEED_ID has the same text, but the two are separate fields, so changing one leaves
        /// the other as it is.
        /// </summary>
        public static readonly string NOTICE_DETAIL_NOTICE_ID = "id";
        public static readonly string NOTICE_DETAIL_TITLE = "title";
        public static readonly string NOTICE_DETAIL_NOTICE = "notice";
        public static readonly string NOTICE_DETAIL_URL = "url";
        /// <summary>
        /// Only the key name is fixed here; the format of the created-at value is left to whoever
        /// reads it.
        /// </summary>
        public static readonly string NOTICE_DETAIL_CREATEDAT = "createdAt";
    }
    #endregion


    #region get_notice_list
    /// <summary>
    /// Key under which the notice list payload is stored in the response.
    /// </summary>
    public class GetNoticeList
	{
		/// <summary>
		/// This key is snake_case while the notice detail keys are camelCase; each constant follows
		/// the server's field, not a shared naming rule.
		/// </summary>
		public static readonly string GET_NOTICE_LIST_DATA = "get_notice_list_data";
	}
	#endregion


	#region ngword.php

	/// <summary>
	/// Key for the NG word list response.
	/// </summary>
	public class NgWord
	{
		/// <summary>
		/// Every key in this namespace is static readonly rather than const, so other assemblies
		/// read the current value at run time instead of a copy baked in when they were compiled.
		/// </summary>
		public static readonly string NG_WORD = "ng_word";
	}
	#endregion

    #region mob_id

    /// <summary>
    /// [mob_id] 
    /// </summary>
    public class ComponentMobId
    {
        /// <summary>
        /// [mob_id:id]
        /// </summary>
        public static readonly string COMPONENT_ID = "partsId";
        /// <summary>
        /// [mob_id:name]
        /// </summary>
        public static readonly string COMPONENT_NAME = "name";
        /// <summary>
        /// [mob_id:description]
        /// </summary>
        public static readonly string COMPONENT_DESCRIPTION = "description";
        /// <summary>
        /// [mob_id:category_id]
        /// </summary>
        public static readonly string COMPONENT_CATEGORY = "categoryId";
        /// <summary>
        /// [mob_id:mass] vita x 100 = unity Rigidbody.mass
        /// バイタリティ（パラメータ）をunity機能のMassに架す
        /// 質量 >= 0.0001
        /// </summary>
        public static readonly string COMPONENT_MASS = "mass";
        /// <summary>
        /// [mob_id:force]
        /// Unity機能のDrag = force（単位：N）
        /// ブレーキ(物体を前に押出そうとする力)
        /// >= 0.0
        /// </summary>
        public static readonly string COMPONENT_FORCE = "force";


        /// <summary>
        /// [mob_id:bounce]
        /// Unity機能のAngularDrag = Bounce
        /// 反発力
        /// >= 0.0
        /// ModuleControllerの　bounceをList型でもつリスト
        /// 引き継ぐ為
        /// </summary>
        public static readonly string COMPONENT_BOUNCE = "bounce";

        /// <summary>
        /// [mob_id:floatForce]
        /// Unity機能のlinearDrag　= floatForce（単位：N）
        /// ブレーキ(物体を前に押出そうとする力)
        /// >= 0.0
        /// </summary>
        public static readonly string COMPONENT_FLOATFORCE = "floatForce";


        /// <summary>
        ///[mob_id:floatBounce]
        ///Unity機能のangularLinearDrag　= floatBounce
        ///反発力
        ///水面に関連する値
        ///>= 0.0
        ///ModuleControllerの　floatBounceをList型でもつリスト
        ///引き継ぐ為
        /// </summary>
        public static readonly string COMPONENT_FLOATBOUNCE = "floatBounce";

        /// <summary>
        /// [mob_id:floatFriction]
        /// 現在使用は未定
        /// </summary>
        public static readonly string COMPONENT_FLOATFRICTION = "floatFriction";

        /// <summary>
        /// [mob_id:friction]
        /// 現在使用は未定
        /// </summary>
        public static readonly string COMPONENT_FRICTION = "friction";

        /// <summary>
        /// [mob_id:elesticitySpeed]
        /// 現在使用は未定
        /// パーツ復帰の角度に関連した速度
        /// </summary>
        public static readonly string COMPONENT_ELASTICITYSPEED = "elasticitySpeed";

        /// <summary>
        /// [mob_id:rotationSpeed]
        /// 現在使用は未定
        /// 羽の回転の速度
        /// </summary>
        public static readonly string COMPONENT_ROTATIONSPEED = "rotationSpeed";
    }

    #endregion


	#region mob_id parameter

	/// <summary>
	/// mob_id child
	/// </summary>
    public class ComponentParameter
    {

        /// <summary>
        /// [mob_id:parameter]
        /// </summary>
        public static readonly string PARAMETER_INFO = "parameter";

    }
    #endregion


    #region dna_mob_id

    /// <summary>
    /// [dna_mob_id]
    /// 1.2 ダウンロードAPI / DNA (部品装備マスター) [GET]
    /// 2.DNA
    /// 3.ItemData
    /// 
    /// </summary>
    public class DnaMobId
    {

        /// <summary>
        /// [dna_mob_id:parent_id]
        /// </summary>
        public static readonly string DNA_PARENT_ID = "parentId";
        /// <summary>
        /// [dna_mob_id:parent_name]
        /// </summary>
        public static readonly string DNA_PARENT_NAME = "parentName";
        /// <summary>
        /// [dna_mob_id:mob_id]
        /// </summary>
        public static readonly string DNA_MOB_ID = "mobilityId";
        /// <summary>
        /// [dna_mob_id:mob_name]
        /// </summary>
        public static readonly string DNA_MOB_NAME = "mobilityName";
        /// <summary>
        /// [dna_mob_id:child_id]
        /// </summary>
        public static readonly string DNA_CHILD_ID = "childId";
        /// <summary>
        /// [dna_mob_id:child_name]
        /// </summary>
        public static readonly string DNA_CHILD_NAME = "childName";
    }
    #endregion

    /// <summary>
    /// children
    /// </summary>
    public class DnaMobIDChildren
    {
        /// <summary>
        /// [dan_mob_id_children:children_info]
        /// </summary>
        public static readonly string DNA_CHILDREN_INFO = "children";
    }




    #region feed
    /// <summary>
    /// 1.2 ダウンロードAPI / Mobility [GET]
    /// </summary>
    /// 
    /// Feed
    /// 1.2 ダウンロードAPI / Recording / [GET]
    /// Recording
    /// 1.2 ダウンロードAPI / User / [GET]
    public class Feed
    {


        /// <summary>
        /// [feed_id:id]
        /// </summary>
        public static readonly string FEED_ID = "id";
        /// <summary>
        /// [feed_id:date]
        /// </summary>
        public static readonly string FEED_DATE = "date";
        /// <summary>
        /// [feed_id:name]
        /// </summary>
        public static readonly string FEED_NAME = "name";
        /// <summary>
        /// [feed_id:situation]
        /// </summary>
        public static readonly string FEED_SITUATION = "situation";
        /// <summary>
        /// [feed_id:all_count]
        /// </summary>
        public static readonly string FEED_ALLCOUNT = "allCount";
        /// <summary>
        /// [feed_id:user_id]
        /// </summary>
        public static readonly string FEED_USER_ID = "userId";
        /// <summary>
        /// [feed_id:copied_count]
        /// </summary>
        public static readonly string FEED_COPIEDCOUNT = "copiedCount";
        /// <summary>
        /// [feed_id:thumbnail]
        /// </summary>
        public static readonly string FEED_THUMBNAIL = "thumbnail";
    }

    #endregion

    #region feed_reaction

    /// <summary>
    /// Key strings for reactions on a feed entry: the reaction object, its type and the caller's
    /// own reactions.
    /// </summary>
    public class FeedReaction
    {
        /// <summary>
        /// [feed_reaction:info]
        /// </summary>
        public static readonly string FEED_REACTION_INFO = "reaction";
        /// <summary>
        /// [feeed_reaction:type]
        /// </summary>
        public static readonly string FEED_REACTION_TYPE = "reactionType";
        /// <summary>
        /// [feeed_reaction:your_reactions]
        /// </summary>
        public static readonly string FEED_REACTION_YOURREACTIONS = "yourReactions";

    }
    #endregion



    #region parts_category

    /// <summary>
    /// [parts_category]
    /// 1.2 ダウンロードAPI / PrtsCategory [GET]
    /// PartsCategory
    /// </summary>
    public class PartsCategory
    {
        /// <summary>
        /// [parts_category:parts_cat_id]
        /// </summary>
        public static readonly string PARTSCATEGORY_PARTSCAT_ID = "partsCatId";
        /// <summary>
        /// [parts_category:parts_cat_name]
        /// </summary>
        public static readonly string PARTSCATEGORY_PARTSCAT_NAME = "partsCatName";
    }
    #endregion
}
