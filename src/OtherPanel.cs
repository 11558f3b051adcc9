/*
 * Button handlers for the "other" menu, each of which switches scene through SceneManager. The
 * tutorial and contact entries also set state on other singletons.
 */
using UnityEngine;

public class OtherPanel : MonoBehaviour
{
    public void OnMoveToTutorial()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.TUTORIAL);
        // Resets the tutorial counter to 0 and turns the tutorial flag on after the scene change
        // is requested.
        SingletonMonoBehaviour<TutorialManager>.Instance.m_sTutorialNum = 0;
        SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial = true;
    }

    public void OnMoveToPrivacy()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.PRIVACY);
    }
    public void OnMoveToLicenses()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.LICENCES);
    }
    public void OnMoveToRegistion()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.REGISTION);
    }
		public void OnMoveToContact() {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CONTACT);
        // Hides the earlier send toast and clears isSended, so ContactDialog.OnSend accepts a new
        // message.
        SingletonMonoBehaviour<ApiContactManager>.Instance.SendToToast.Hide();
        SingletonMonoBehaviour<ApiContactManager>.Instance.isSended = false;
		}

    public void OnMoveToAbout()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.ABOUT);
    }

    public void OnCloseToMyPageReturn()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MYPAGE);
    }
}
