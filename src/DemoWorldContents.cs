/*
 * Button handlers for the demo world. While a tutorial is running, both do nothing. Otherwise they
 * end the demo first and then change scene, either to action-parts setup or to new-name entry.
 */
using UnityEngine;

public class DemoWorldContents : MonoBehaviour
{
	public DemoWorld DemoWorld; //ワールド参照

	//----------ボタンの処理--------------

	//アクションパーツセットへ
	public void OnBackToActionSet()
	{
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        DemoWorld.DemoEnd();
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.ACTIONPARTSSET);
	}

	public void OnMoveToNameNew()
	{
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        DemoWorld.DemoEnd();
		SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.NAME_NEW);
	}
}
