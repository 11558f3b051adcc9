/*
 * On every enable, it makes the terms-of-use link visible and clickable while the logged-in user
 * id is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class TitlePanelLinkItem : MonoBehaviour 
{
	public Text TermsOfUseLinkText;

	
    void OnEnable()
	{
		if(SingletonMonoBehaviour<ApiUserManager>.Instance.loginedUserId == 0)
		{
			TermsOfUseLinkText.enabled = true;
			TermsOfUseLinkText.raycastTarget = true;
		}
	}
}
