/*
 * Reads a single notice's detail from the object under the ITEMDATA_INFO key, copying its creation
 * time, id, body, title and URL into read-only properties; Serialize returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetNoticeDetailModel : Model
{
	public GetNoticeDetailModel()
	{
	}

	public string _notice_Detail_CreateAt { get; private set; }
	public int _notice_Detail_Id { get; private set; }
	public string _notice_Detail_Notice { get; private set; }
	public string _notice_Detail_Title { get; private set; }
	public string _notice_Detail_Url { get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			Dictionary<string, object> info = new Dictionary<string, object>();
			info = JsonObject.GetJsonDicForKey(item, DefsJsonKey.ItemData.ITEMDATA_INFO);
			// Without that nested object nothing is assigned, so a fresh instance keeps 0 and
			// nulls. The key here differs from the ITEMS_INFO key used by the list and
			// important-notice models.
			if (info != null)
			{
				_notice_Detail_CreateAt = JsonObject.GetStringForKey(info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_CREATEDAT);
				_notice_Detail_Id = JsonObject.GetIntegerForKey(info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_NOTICE_ID);
				_notice_Detail_Notice = JsonObject.GetStringForKey(info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_NOTICE);
				_notice_Detail_Title = JsonObject.GetStringForKey(info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_TITLE);
				_notice_Detail_Url = JsonObject.GetStringForKey(info, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_URL);
			}
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
