/*
 * Handles the vehicle name input, both when naming a newly built vehicle and when renaming an
 * existing one, with SceneManager's scene type deciding which. A press checks the network, checks
 * the text is not empty and checks that the button is still usable, then disables the button. A
 * new vehicle either goes straight to the world when offline or is sent for a forbidden-word
 * check. A rename sends an update request for the current vehicle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MobilityNameEditPanel : MonoBehaviour {


    [SerializeField]
    public InputField nameInputField;
    public Button CreateButton;

    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    int cnt;

    public void OnCloseToMyPageReturn()
    {

        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(SingletonMonoBehaviour<SceneManager>.Instance.PreviousTo());
    }


    public void OnBackToDemoWorldReturn()
    {
        // During the tutorial the player cannot leave this screen this way.
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(SingletonMonoBehaviour<SceneManager>.Instance.PreviousTo());
    }


    private void OnEnable()
    {
        // Both the new-name and rename scenes start with an empty field, so no earlier text
        // carries over.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.NAME_NEW)
        {
            nameInputField.text = string.Empty;
            
        }

         if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.NAMEEDIT)
         {
             nameInputField.text = string.Empty;
            
         }

         // The listener is added on every enable. The interactable guard in SetMobilmoName stops
         // repeated sends after the first accepted press.
         CreateButton.onClick.AddListener(() => OnPressOkButton());

         // Re-enables the button that SetMobilmoName disables, so one name can be submitted per
         // opening of the panel.
         CreateButton.interactable = true;
    }

    public void OnPressOkButton()
    {
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        SetMobilmoName();
    }

    public void SetMobilmoName()
    {
        if (SingletonMonoBehaviour<APIManager>.Instance.isNotReachable)
        {
            return;
        }

        // Nothing is sent for null or empty text. Whitespace-only text still passes this check.
        if( string.IsNullOrEmpty(nameInputField.text))
        {
            Debug.LogWarning("Text null");
            return;
        }

        // Once disabled, the button rejects further presses until OnEnable turns it back on.
        if (!CreateButton.interactable)
        {
            return;
        }

        CreateButton.interactable = false;

        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.NAME_NEW)
        {
            SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);
            // Offline mode skips the server. It places the player vehicle in the world under the
            // Planet-tagged object at x = -670, resets every module to its default animation and
            // clears pressCnt.
            if (SingletonMonoBehaviour<APIManager>.Instance.OFFLINE)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.WORLD);
                SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.parent = GameObject.FindGameObjectWithTag("Planet").transform;
                SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform.position = new Vector3(-670.0f, 0.0f, 0.0f);
                foreach (var item in SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo.moduleList.Values)
                {
                    item.SetDefaultAnim();
                }
                SingletonMonoBehaviour<MyPageManager>.Instance.pressCnt = 0;
                return;
            }

            // Online, the name goes to the forbidden-word check. The build grid is destroyed
            // whatever that check later returns.
            SingletonMonoBehaviour<ApiUserManager>.Instance.GetNgWordResponse(nameInputField.text);
            
            if (SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj != null)
            {
                Destroy(SingletonMonoBehaviour<CreateManager>.Instance.m_GridObj);
            }
        }
        else
        {
            // Renaming updates the current vehicle on the server; the vehicle list is asked for again
            // once the update has succeeded.
            var id = SingletonMonoBehaviour<MyPageManager>.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId;
            SingletonMonoBehaviour<ApiMobilityManager>.Instance.SendMobilityUpdateRequest(id, nameInputField.text, "MAIN", "Description");
        }
    }
}
