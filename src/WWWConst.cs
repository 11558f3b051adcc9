/*
 * Central table of request endpoints and shared enums for the networking code. getWWWApi turns a
 * WWWLIST member into a full URL by using its numeric value as an index into WWW_API and prefixing
 * WWW_DOMAIN, and getImageURL builds the prefix that WWWManager.LoadImage appends an image path
 * to. GetEnumDescription maps an enum value to display text through reflection.
 */
using UnityEngine;
using System;
using System.ComponentModel;
using System.Reflection;

public class WWWConst : MonoBehaviour {

	/// <summary>
	/// Finds the field that declares this enum member and returns the text of its first Description
	/// attribute; with none it returns the member name, so WWWCONNECTTYPE.POST gives "POST".
	/// </summary>
	public static string GetEnumDescription(Enum value)
	{
		FieldInfo fi = value.GetType().GetField(value.ToString());
		
		DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
		
		if (attributes != null && attributes.Length > 0)
			return attributes[0].Description;
		else
			return value.ToString();
	}

    /// <summary>
    /// Read on every call of getWWWApi and getImageURL, so assigning a new value redirects every
    /// URL built afterwards.
    /// </summary>
    public static string WWW_DOMAIN = "https://api-host.example/api/v1/";

    //IEnumのindexと同じ順序の配列であること
	static readonly string[] WWW_API = new string[]{
				//GET				
                "notice/", 	//get.... API_GET_NOTICE_DATA   
                "ngword", 	//get.... API_GET_NGWORD_DATA   
                "notice/detail/",  	//get.... API_GET_NOTICE_DETAIL_DATA 
                "important",  	//get.... API_GET_IMPORTANT_DATA 
                "component/", 	//get.... API_GET_COMPONENT_DATA 
                "dna/", 	//get.... API_GET_DNA_DATA 
                "rader?", 		//get.... API_GET_RADER_DATA
                "mobility/",  //	get..... API_GET_MOBILITY_DATA
                "mymobility?",//	get..... API_GET_MYMOBILITY_DATA
				"partscategory/",//	get..... API_GET_PARTSCATEGORY_DATA
				"parts/",		//post.....	API_GET_PARTS_DATA
    			"motion/",		//get.....	API_GET_MOTION_DATA 
                "recording/",	//get.....	API_GET_RECORDING_DATA
    			"user/",		//get.....	API_GET_USER_DATA
                "nearmob?",	    //get.....	API_GET_NEARMOB_DATA
                "champion/",//get.........API_GET_CHAMPION_DATA
                "migratecode/",//get.........API_GET_MIGRATE_CODE
                "migrate/",//get.........API_GET_MIGRATE

                "reaction/get/",//post...... API_GET_REACTION_DATA

				//post....... API_POST_AUTHENTICATIONS_DATA
				"authentication",
				//post....... API_POST_CONTACT_DATA
				"contact",
				//post....... API_POST_MOBILITY_DEL_DATA
				"mobility/del/",
				//post....... API_POST_MOBILITY_UPDATE_DATA
				"mobility/update",
				//post....... API_POST_MOBILITY_NEW_DATA
				"mobility/new",
				//post....... API_POST_REACTION_ADD_DATA
				"reaction/add",
				//post....... API_POST_REACTION_DEL_DATA
				"reaction/del",
				//post....... API_POST_REACTION_GET_DATA
				"reaction/get",
				//post....... API_POST_REACTION_NEW_DATA
				"reaction/new",
				//post....... API_POST_MOTION_NEW_DATA
				"motion/new",
				//post....... API_POST_RECORDING_NEW_DATA
				"recording/new",
				//post....... API_POST_USER_NEW_DATA
				"user/new",
				//post....... API_POST_USER_UPDATE_DATA
				"user/update",
				//post....... API_POST_ENCOUNT_DATA
				"encount",
                "copyModule",
                "prized",
                "eventhistory",
                "token",
                "module/new",
                "module/",
                "myModule?",
                "moduleMotion/new",
                "module/del/",
                "moduleDna/",
                "countries",

	};
    
	/// <summary>
	/// Holds 44 members, the same count as WWW_API, and each member's value is its path's index
	/// there; API_GET_COUNTRIES_DATA, value 43, resolves to "countries" only while both lists keep
	/// the same order.
	/// </summary>
	public enum WWWLIST
	{
		API_GET_NOTICE_DATA,
        API_GET_NGWORD_DATA,
        API_GET_NOTICE_DETAIL_DATA,
        API_GET_IMPORTANT_DATA,
        API_GET_COMPONENT_DATA,
        API_GET_DNA_DATA,
        API_GET_RADER_DATA,
        API_GET_MOBILITY_DATA,
        API_GET_MYMOBILITY_DATA,
        API_GET_PARTSCATEGORY_DATA,
        API_GET_PARTS_DATA,
		API_GET_MOTION_DATA,
		API_GET_RECORDING_DATA,
		API_GET_USER_DATA,
        API_GET_NEARMOB_DATA,
        API_GET_CHAMPION_DATA,
		API_GET_MIGRATE_CODE,
		API_GET_MIGRATE,

        /// <summary>
        /// Value 18 pairs with "reaction/get/", while API_POST_REACTION_GET_DATA, value 26, pairs
        /// with "reaction/get" without the trailing slash.
        /// </summary>
        API_GET_REACTION_DATA,

		API_POST_AUTHENTICATIONS_DATA,
		API_POST_CONTACT_DATA,
		API_POST_MOBILITY_DEL_DATA,
		API_POST_MOBILITY_UPDATE_DATA,
		API_POST_MOBILITY_NEW_DATA,
		API_POST_REACTION_ADD_DATA,
		API_POST_REACTION_DEL_DATA,
		API_POST_REACTION_GET_DATA,
		API_POST_REACTION_NEW_DATA,
		API_POST_MOTION_NEW_DATA,
		API_POST_RECORDING_NEW_DATA,
		API_POST_USER_NEW_DATA,
		API_POST_USER_UPDATE_DATA,
		API_POST_ENCOUNT_DATA,
        API_POST_COPYMODULE_DATA,
        API_POST_PRIZED_DATA,
        API_POST_EVENTHISTORY_DATA,
        API_POST_TOKEN_DATA,
        API_POST_MODULE_NEW_DATA,
        API_GET_MODULE_DATA,
        API_GET_MYMODULE_DATA,
        API_POST_MODULE_MOTION_NEW_DATA,
        API_POST_MODULE_DEL_DATA,
        API_GET_MODULE_DNA_DATA,
        API_GET_COUNTRIES_DATA,
	}

    public enum ERRORCODE
    {
        NONE = 0,
    }


    /// <summary>
    /// The cast value indexes the array directly: API_GET_NOTICE_DATA, value 0, yields WWW_DOMAIN +
    /// "notice/", and a value outside 0 to 43 throws IndexOutOfRangeException.
    /// </summary>
    public static string getWWWApi(WWWLIST api)
	{
		return WWW_DOMAIN + WWW_API[(int)api];
	}

    /// <summary>
    /// The caller appends the image path right after "path=", as LoadImage does with a trimmed
    /// path.
    /// </summary>
    public static string getImageURL()
    {
        return WWW_DOMAIN + "image?path=";
    }
	
	/// <summary>
	/// ConnectInternal branches on this: GET appends the query to the URL and sends no body, and
	/// POST appends path segments and sends a body.
	/// </summary>
	public enum WWWCONNECTTYPE
	{
		GET,
		POST,
	}

	public enum WEBSOCKET_TYPE
	{
		NONE,
		LOBBY,
		GAME,
	}

	public enum WEBSOCKET_ERROR
	{
		NONE,
		CONNECTED,
		CLOSED,
		DISCONNECT,
	}
}
