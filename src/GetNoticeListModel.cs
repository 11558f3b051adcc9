/*
 * Parses a notice list: GetNoticeListModel reads the array under ITEMS_INFO and turns each element
 * into a NoticeListModel. NoticeListModel reads the same five NoticeDetail keys as the detail
 * model, but straight from the element instead of from a nested object. List order follows array
 * order, and both types return null from Serialize.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetNoticeListModel : Model
{
	public GetNoticeListModel()
	{
	}

	public List<NoticeListModel> _notice_list { get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			// Replaced with a new list on every non-null call, so repeated DeSerialize calls do
			// not accumulate notices.
			_notice_list = new List<NoticeListModel>();
			List<Dictionary<string,object>> _notice_list_json = JsonObject.GetListJsonDicForKey(item,DefsJsonKey.ItemData.ITEMS_INFO);
			for (int i = 0; i < _notice_list_json.Count; i++)
			{
				NoticeListModel _notice_lists_json = new NoticeListModel();
				_notice_lists_json.DeSerialize(_notice_list_json[i]);
				_notice_list.Add(_notice_lists_json);
			}		
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}

/// <summary>
/// One entry of the notice list; null input leaves its fields at 0 and null.
/// </summary>
public class NoticeListModel : Model
{
	public NoticeListModel()
	{
	}

	public string _notice_List_CreateAt { get; private set; }
	public int _notice_List_Id { get; private set; }
	public string _notice_List_Notice { get; private set; }
	public string _notice_List_Title { get; private set; }
	public string _notice_List_Url { get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (item != null)
		{
			_notice_List_CreateAt = JsonObject.GetStringForKey(item, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_CREATEDAT);
			_notice_List_Id = JsonObject.GetIntegerForKey(item, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_NOTICE_ID);
			_notice_List_Notice = JsonObject.GetStringForKey(item, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_NOTICE);
			_notice_List_Title = JsonObject.GetStringForKey(item, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_TITLE);
			_notice_List_Url = JsonObject.GetStringForKey(item, DefsJsonKey.NoticeDetail.NOTICE_DETAIL_URL);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
