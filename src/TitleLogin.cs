/*
 * Runs the title start flow. The start button stays disabled until TitleAnimator's _Complete
 * enables it. Pressing start plays a sound and the exit animation. Each frame, _CheckLogin waits
 * for item 0's fade-out, then does one of two things once: it opens the create scene when offline,
 * or it calls the user login.
 */
using UnityEngine;

public class TitleLogin : MonoBehaviour 
{	
	public bool IsLoginCheck;

	TitleAnimator m_TitleAnimator;


	void Start()
    {
		m_TitleAnimator = GetComponent<TitleAnimator>();
		// GetComponent requires this script to sit on the same GameObject as TitleAnimator.
		m_TitleAnimator.StartButtonEvent.enabled = false;
		IsLoginCheck = false;
	}
	
	void Update()
    {
		_CheckLogin();
	}

    public void OnStart()
    {
		SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
		OnClickStartButton();
    }

	public void OnMoveToRegulation()
    {
		if(SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId == 0)
		{
			SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.REGISTION);
		}
	}

	void OnClickStartButton()
    {
		// When the network is flagged unreachable, the press is ignored and both buttons stay
		// enabled.
		if(SingletonMonoBehaviour<APIManager>.Instance.isNotReachable) { return; }

		SingletonMonoBehaviour<APIManager>.Instance.uuid = PlayerPrefs.GetString("uuid");
		if (SingletonMonoBehaviour<APIManager>.Instance.uuid == string.Empty || SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId == 0) { }
		else
		{
			// Module data is requested only when a saved uuid exists and a user id is already set.
			GetMyModuleDataInTitle();
		}
		StartLogin();

		m_TitleAnimator.StartButtonEvent.enabled = false;
		m_TitleAnimator.TermsOfLinkEvent.enabled = false;
	}

	public void StartLogin()
    {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eAUDIOSE.START);
		m_TitleAnimator.CompleteTitleAnimation();
    }

    void GetMyModuleDataInTitle()
	{
		SingletonMonoBehaviour<ApiModuleManager>.Instance.GetMyModuleResponse();
	}

	void _CheckLogin()
    {
		// IsLoginCheck latches in both branches, so the scene change or login happens once.
		if(IsLoginCheck == true) { return; }
		if(m_TitleAnimator.Items[0].IsComplete)
		{
			if(SingletonMonoBehaviour<APIManager>.Instance.OFFLINE)
			{
				SingletonMonoBehaviour<CreateManager>.Instance.m_eCreateType = eCreateType.MOBILMO;

				IsLoginCheck = true;
				SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATE);
			}
			else
			{
				IsLoginCheck = true;
				if(IsLoginCheck) { SingletonMonoBehaviour<ApiUserManager>.Instance.Login(); }
			}
		}
	}
}
