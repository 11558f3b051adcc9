/*
 * Handles the name confirm button. It runs a network check, and if the network is reachable it
 * either sends the name through ApiUserManager when APIActive is set or hides the creator
 * directly. It logs a tap analytics event in either case.
 */
using UnityEngine;

public class NameRegister : MonoBehaviour 
{
	[Tooltip("名前登録API 有効フラグ")]
	public	bool						APIActive;

	public UserNameCreator		UserNameCreator;

	// 名前決定ボタン
	public	void		OnUserNameRegister()
	{
		SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
		ClickRegisterOkButton();
		
		{
			SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog( ConstantManager.CreateUserEvent );
		}
	}

	// 名前申請ボタン
	public	void	ClickRegisterOkButton()
	{
		if( !SingletonMonoBehaviour<APIManager>.Instance.isNotReachable )
		{
			if( APIActive )
				SingletonMonoBehaviour<ApiUserManager>.Instance.PressCreateUserNameOkButton();
			else
				UserNameCreator.Hide();
		}
	}
}
