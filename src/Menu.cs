/*
 * Menu button handlers that switch to the create, action or world scene through SceneManager.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	
	//createボタン
	public void OnCreateButton()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATE);
	}

	//actionボタン
	public void OnActionButton()
	{ 
		SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.ACTION);
	}
	
	//worldボタン
	public void OnWordlButton()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.WORLD);
	}
}
