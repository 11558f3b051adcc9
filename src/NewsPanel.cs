/*
 * News list screen that feeds an EnhancedScroller. Start requests the notice list and makes this
 * panel the scroller's delegate. The GetNoticeList event, listened for from Awake until OnDestroy,
 * replaces the list and reloads the scroller at position 0. The delegate methods report the list's
 * count, a fixed cell size of 85, and recycled NewsItem cells filled from the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class NewsPanel : UIPanel, IEnhancedScrollerDelegate {
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;

	List<NoticeListModel> noticeDataList = new List<NoticeListModel>();

	private void Start() {
		SingletonMonoBehaviour<ApiNoticeManager>.Instance.GetNoticeListResponse();
		scroller.Delegate = this;
	}

	public int GetNumberOfCells(EnhancedScroller scroller) {
		return noticeDataList.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		return 85.0f;
	}


	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {

		// The cast yields null unless cellViewPrefab carries a NewsItem, and the following lines
		// then throw.
		NewsItem cellView = scroller.GetCellView(cellViewPrefab) as NewsItem;
		cellView.name = "Cell " + dataIndex.ToString();
		cellView.SetData(noticeDataList[dataIndex]);
		return cellView;
	}

	private void Awake() {
		EventManager.EventDispatcherExtension.RegisterListener(this,eEventID.GetNoticeList,OnNoticeListEvent);
	}

	private void OnNoticeListEvent(object sender, object param) {
		_OnNoticeListSuccess((List<NoticeListModel>)param);
	}

	private void OnDestroy() {
		ApplicationQuit();
	}

	private void ApplicationQuit() {
		EventManager.EventDispatcherExtension.RemoveListener(this,eEventID.GetNoticeList,OnNoticeListEvent);
	}

	void _OnNoticeListSuccess(List<NoticeListModel> param) {
		noticeDataList = param;
		scroller.ReloadData(0f);
	}

}
