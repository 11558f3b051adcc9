/*
 * Profile edit panel for nickname and country. Start restores the saved dropdown index, and the
 * nickname field is cleared on every enable. Pressing OK maps the dropdown caption to a country
 * number, then either sends a user update or passes the new nickname to a word check.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserSetting : MonoBehaviour
{

    [SerializeField]
    public InputField nickNameInputField;
    public int m_coutryNo;
    [SerializeField]
    public Text nickName;
    public Dropdown dropDown;
    void OnEnable() {
        nickNameInputField.text = string.Empty;
    }

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when DropValue has never been saved, which selects the
        // first option.
        dropDown.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("DropValue");
    }
    public void pressCloseButton()
    {
        SingletonMonoBehaviour<MyPageManager>.Instance.closeUserNamePanel();
    }

    public void pressOkButtonInUserSettingPanel()
    {
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        if (dropDown.GetComponent<Dropdown>().captionText.text != string.Empty)
        {
            foreach (var v in SingletonMonoBehaviour<ApiUserManager>.Instance.m_countyDataList)
            {
                // Matching uses Contains, so a caption can match several country names; the last
                // match in the list sets countryNo.
                if (v.countryName.Contains(dropDown.GetComponent<Dropdown>().captionText.text))
                {
                    SingletonMonoBehaviour<ApiUserManager>.Instance.countryNo = v.countryNo;
                }
            }
        }
        SetNewUserName();
    }

    private void SetNewUserName()
    {
        // Nothing is saved or sent while isNotReachable is set; CheckNetWork runs just before
        // this, in pressOkButtonInUserSettingPanel.
        if (SingletonMonoBehaviour<APIManager>.Instance.isNotReachable) { return; }
        if (string.IsNullOrEmpty(nickNameInputField.text) && dropDown.GetComponent<Dropdown>().captionText.text == string.Empty)
        {
            return;
        }
        else if (string.IsNullOrEmpty(nickNameInputField.text))
        {
            Debug.LogError(dropDown.GetComponent<Dropdown>().value);
            // An empty nickname with a country caption saves the dropdown index and sends an
            // update with editUserName cleared.
            PlayerPrefs.SetInt("DropValue", dropDown.GetComponent<Dropdown>().value);
            SingletonMonoBehaviour<ApiUserManager>.Instance.editUserName = string.Empty;
            SingletonMonoBehaviour<ApiUserManager>.Instance.SendUserUpdateRequestInEditUserNamePanel();
            return;
        }
        else
        {
            // A non-empty nickname saves the dropdown index and goes to GetNgWordResponse rather
            // than a direct update.
            PlayerPrefs.SetInt("DropValue", dropDown.GetComponent<Dropdown>().value);
            SingletonMonoBehaviour<ApiUserManager>.Instance.GetNgWordResponse(nickNameInputField.text);
        }

    }
}
