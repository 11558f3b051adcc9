/*
 * Runs the buttons of the action-binding screen: finish, back, and the four action-button tabs. It
 * also gives MobilmoAction the list area and the set area as ActionArea entries 0 and 1. Finish
 * and back branch on the scene type and on whether the screen was opened from the player's page.
 * They either send the motion bindings and leave the scene, or close the in-world panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveSet : MonoBehaviour
{
    public MobilmoAction mobilmoAction;
    public GameObject[] ActionArea;
    public ActionContents ActionContents;
    public Image[] ActionButtons;
    public RectTransform[] ActionButtonTrans;
    /// <summary>
    /// Lets OnCompleteTo run during the tutorial. Without it, finishing is blocked while the
    /// tutorial is active.
    /// </summary>
    public bool m_bTutorialNext;

    public void OnCompleteTo()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial && !m_bTutorialNext)
        {
            return;
        }

        // The player's-page item list is cleared before any branch, so it is rebuilt on return.
        SingletonMonoBehaviour<MyPageManager>.Instance._DeleteMyMobilmoItemList();
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET)
        {
            if (mobilmoAction.m_bFromMyPage)
            {
                // From the player's page, the new motions are sent before going back there.
                // Otherwise the player goes to the demo world, and in the tutorial the lever hint
                // is shown first.
                SingletonMonoBehaviour<MotionManager>.Instance.SendMotionsNewRequest();
                SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MYPAGE);
            }
            else
            {
                if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
                {
                    SingletonMonoBehaviour<TutorialManager>.Instance.LeverFinger();
                    SingletonMonoBehaviour<TutorialManager>.Instance.CircleRectTran.gameObject.SetActive(false);
                }
                SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.DEMOWORLD);
            }
        }

        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {
            // In the world scene the bindings are sent with the in-world request, and the
            // enclosing panel is closed instead of changing scene.
            SingletonMonoBehaviour<MotionManager>.Instance.SendMotionsNewRequestInWorldActionSetting();
            transform.parent.gameObject.SetActive(false);
            SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld = false;
        }
    }
    
    public void OnBackTo()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }

        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.ACTIONPARTSSET)
        {
            if (mobilmoAction.m_bFromMyPage)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MYPAGE);
                // Returning to the player's page destroys the vehicle object held by
                // PlayerMobilmoManager.
                Destroy(SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.mobilityObject);
            }
            else
            {
                SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.CREATE);
                SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.transform.transform.localPosition = Vector3.zero;
                Mobilmo mobilmo = SingletonMonoBehaviour<CreateManager>.Instance.m_ModelParent.GetComponent<Mobilmo>();
                // Going back to building clears all four binding dictionaries and the module list
                // on the model. MobilmoAction's selection map refers to one of these dictionaries,
                // so it is emptied too.
                mobilmo.ActionA.Clear();
                mobilmo.ActionB.Clear();
                mobilmo.ActionX.Clear();
                mobilmo.ActionY.Clear();
                mobilmo.moduleList.Clear();
            }
        }

        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {
            SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld = false;
            transform.parent.gameObject.SetActive(false);

            // Besides closing the panel, the world branch turns off the camera that renders the
            // vehicle preview.
            SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = false;
        }
    }

    /// <summary>
    /// The list area must be ActionArea element 0 and the set area element 1.
    /// </summary>
    public GameObject ListArea()
    {
        return ActionArea[0];
    }
    public GameObject SetArea()
    {
        return ActionArea[1];
    }

    /// <summary>
    /// Every button is reset to the inactive sprite at y 0, then the chosen one gets the active
    /// sprite and is lowered to y -7.5. ActionButtonTrans must have at least as many entries as
    /// ActionButtons, and index must be in range.
    /// </summary>
    public void SwitchActionButton(int index)
    {
        for(int i = 0; i < ActionButtons.Length; i ++)
        {
            ActionButtons[i].sprite = ActionContents.NonActiveButton;
            Vector2 pos = ActionButtonTrans[i].anchoredPosition;
            ActionButtonTrans[i].anchoredPosition = new Vector2(pos.x, 0);
        }
        ActionButtons[index].sprite = ActionContents.ActiveButton;
        float up_pos = -7.5f;
        ActionButtonTrans[index].anchoredPosition = new Vector2(ActionButtonTrans[index].anchoredPosition.x, up_pos);

    }
}
