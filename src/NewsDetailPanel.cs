/*
 * Shows one notice's title, date and body. The texts are cleared each time the panel is enabled
 * and filled when a GetNoticeDetail event arrives; the listener is registered in Awake and removed
 * in OnDestroy.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class NewsDetailPanel : UIPanel {

	[SerializeField]
	private Text titleText;
	[SerializeField]
	private Text dateText;
	[SerializeField]
	private Text contentText;

	private void Awake() {
		EventManager.EventDispatcherExtension.RegisterListener(this,eEventID.GetNoticeDetail,_OnNoticeDetail);
	}

	private void _OnNoticeDetail(object sender, object param) {
		// The cast throws unless the event parameter is a GetNoticeDetailModel.
		_OnNoticeDetailSuccess((GetNoticeDetailModel)param);
	}

	private void OnDestroy() {
		ApplicationQuit();
	}

	private void ApplicationQuit() {
		EventManager.EventDispatcherExtension.RemoveListener(this,eEventID.GetNoticeDetail,_OnNoticeDetail);
	}

	void OnEnable() {
		titleText.text = string.Empty;
		dateText.text = string.Empty;
		contentText.text = string.Empty;
	}

	void _OnNoticeDetailSuccess(GetNoticeDetailModel param) {
		titleText.text = param._notice_Detail_Title;
		dateText.text = param._notice_Detail_CreateAt;
		contentText.text = param._notice_Detail_Notice;
	}
}
