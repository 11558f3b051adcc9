/*
 * Parses the parts category list: each element of the array under ITEMS_INFO becomes a
 * GetPartsCategoryItems holding an integer id and a name, added in array order. Both types return
 * null from Serialize.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetPartsCategoryModel : Model {

	//初期化
	public GetPartsCategoryModel ()
	{

	}

	//パーツカテゴリーモデルから抜き出したリスト
	public List<GetPartsCategoryItems> partsCategory_items_list  { get; private set; }

	//パースデータは型に依存
	public override void DeSerialize(Dictionary<string, object> item)
	{	
		if (item != null) 
		{	
			// A fresh list is made on every non-null call, so a second DeSerialize replaces the
			// categories instead of appending.
			partsCategory_items_list = new List<GetPartsCategoryItems> ();
			List<Dictionary<string,object>> item_list = JsonObject.GetListJsonDicForKey (item,DefsJsonKey.ItemData.ITEMS_INFO);
			for (int i = 0; i < item_list.Count; i++) 
			{
				GetPartsCategoryItems Items_List = new GetPartsCategoryItems ();
				Items_List.DeSerialize (item_list[i]);
				partsCategory_items_list.Add (Items_List);
			}
		}
	}

	public override Dictionary<string, object> Serialize ()
	{
		return null;
	}
}


/// <summary>
/// One category entry, read from the top level of a single array element.
/// </summary>
public class GetPartsCategoryItems : Model
{
	public GetPartsCategoryItems()
	{
	}

	public int    partsCategory_partsCat_Id{ get; private set; }	
	public string partsCategory_partsCat_name{ get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			partsCategory_partsCat_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.PartsCategory.PARTSCATEGORY_PARTSCAT_ID);
			partsCategory_partsCat_name = JsonObject.GetStringForKey(item, DefsJsonKey.PartsCategory.PARTSCATEGORY_PARTSCAT_NAME);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
