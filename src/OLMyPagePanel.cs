/*
 * Fills user name, rank and point texts when a GetUser event arrives and steps through the user's
 * mobility list for my page. The listener is registered in Awake and removed in OnDestroy. The
 * next and previous buttons move a shared index with wrap-around and ask MyPageManager to show the
 * mobility at that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class OLMyPagePanel : MonoBehaviour 
{
	[SerializeField]
	private Text _allCountText;
	[SerializeField]
	private Text _prizedIdListText;
	[SerializeField]
	private Text _mobilityDetailNameText;
	[SerializeField]
	private Text _mobilityDescriptionText;
	[SerializeField]
	private Text _userNameText;
	[SerializeField]
	private Text _userRankText;
	[SerializeField]
	private Text _userPointText;

	private int _mMobiliteIndexCurrent = 0;
	private GetMyMobilityModel _myMobilityModel;

	void Awake()
	{

		EventManager.EventDispatcherExtension.RegisterListener (this, eEventID.GetUser, _OnGetUserEvent);
	}

	void OnDestroy()
	{
		ApplicationQuit();
	}

	void ApplicationQuit()
	{

		// This passes the same method as the one registered in Awake, so the delegates compare equal.
		EventManager.EventDispatcherExtension.RemoveListener (this, eEventID.GetUser, _OnGetUserEvent);
	}

	private void _OnGetUserEvent(MonoBehaviour sender, object param)
	{
		// The event parameter is cast directly to GetUserModel, so any other payload on this event
		// throws InvalidCastException.
		_OnGetUserModel ((GetUserModel)param);
	}

	private void _OnGetUserModel(GetUserModel userModel)
	{
		_userNameText.text = userModel.user_name;
		_userRankText.text = "Rank "+userModel.user_rank.ToString();
		// Shows the point against a fixed 1000, the same scale MyPageMenuBar uses for its rank
		// gauge.
		_userPointText.text = userModel.user_point.ToString() + " / 1000";
	}

	public void OnPressDeleteButton()
	{
		
	}

	public void OnPressMenuButton()
	{

	}

	public void OnPressNameEditButton()
	{
		
	}

	public void OnPressDNAButton()
	{
		
	}

	public void OnPressBilmoListButton()
	{
		
	}

	public void OnPressNowPageButton()
	{
		
	}

	public void OnPressNextMobilityButton()
	{
		_mMobiliteIndexCurrent++;

		// Wraps past the end: with 3 items, index 2 becomes 3 and then resets to 0.
		if (_mMobiliteIndexCurrent >= _myMobilityModel._myMobility_itemModel_list.Count)
		{
			_mMobiliteIndexCurrent = 0;
		}

		SingletonMonoBehaviour<MyPageManager>.Instance.showMobilityInMyPage(_mMobiliteIndexCurrent, false, false);
	}

	public void OnPressPreMobilityButton()
	{
		_mMobiliteIndexCurrent--;

		// Wraps below the start: with 3 items, index 0 becomes -1 and then resets to 2. The true
		// flag passed here differs from the next button's false.
		if (_mMobiliteIndexCurrent < 0)
		{
			_mMobiliteIndexCurrent = _myMobilityModel._myMobility_itemModel_list.Count - 1;
		}

		SingletonMonoBehaviour<MyPageManager>.Instance.showMobilityInMyPage(_mMobiliteIndexCurrent, true, false);
	}
}
