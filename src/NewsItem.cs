/*
 * One row of the news list. SetData shows a notice's date and title, and a click opens the detail
 * scene and requests that notice's detail by id.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NewsItem : EnhancedScrollerCellView, IPointerClickHandler {

	[SerializeField]
	private Text dateText;
	[SerializeField]
	private Text contentText;

	private NoticeListModel _noticeModel;

	public void SetData(NoticeListModel _data) {
		_noticeModel = _data;
		// Only the text before the first space is shown; a value with no space is shown whole.
		string[] dateStr = _data._notice_List_CreateAt.Split(' ');
		dateText.text = dateStr[0];
		contentText.text = _data._notice_List_Title;
	}

	public void OnPressItem() {
		SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.NEWSDETAIL);
		SingletonMonoBehaviour<ApiNoticeManager>.Instance.GetNoticeDetailResponse(_noticeModel._notice_List_Id);
	}
	public void OnPointerClick(PointerEventData eventData) {
		Debug.Log("item click");
		OnPressItem();
	}
}
