/*
 * Turns one server response into an important-notice record: the fields sit in a nested object
 * under the ITEMS_INFO key, and DeSerialize copies its id, title, body text and creation time into
 * read-only properties. Serialize returns null, so this model only reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetImportantlModel : Model
{
	public GetImportantlModel()
	{
	}

	public int _important_Detail_Notice_Id { get; private set; }
	public string _important_Title { get; private set; }
	public string _important_Notice { get; private set; }
	public string _important_CreateAt { get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			Dictionary<string, object> items_info = new Dictionary<string, object>();
			items_info = JsonObject.GetJsonDicForKey(item, DefsJsonKey.ItemData.ITEMS_INFO);
			// If the nested object is missing, none of the four properties is assigned, so on a
			// new instance they stay 0 and null.
			if (items_info != null)
			{
				_important_Detail_Notice_Id = JsonObject.GetIntegerForKey(items_info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_NOTICE_ID);
				_important_Notice = JsonObject.GetStringForKey(items_info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_NOTICE);
				_important_Title = JsonObject.GetStringForKey(items_info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_TITLE);
				_important_CreateAt = JsonObject.GetStringForKey(items_info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_CREATEDAT);
			}
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
