/*
 * Shows a copy of the currently selected vehicle with its name and asks the player to confirm
 * deleting it. OnEnable builds the preview from MyPageManager's current vehicle and index. The OK
 * button checks the network and then sends a delete request for that vehicle's id. OnDisable
 * clears the selected id and destroys the preview copy.
 */
using UnityEngine;

using UnityEngine.UI;

public class MobilityDeletePanel : MonoBehaviour {


    /// <summary>
    /// Clone of the current vehicle made in OnEnable and parented under this panel. It is hidden
    /// once a delete is sent and destroyed in OnDisable.
    /// </summary>
    [SerializeField]
    private GameObject _mobilityObject;

    [SerializeField]
    private Text deleteMobilityName;

    public void OnCloseToMyPageReturn()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(SingletonMonoBehaviour<SceneManager>.Instance.PreviousTo());
    }

    public Button DelOKButton;


    static System.Action ur;

    /// <summary>
    /// The network check runs first so that isNotReachable is current when
    /// DeleteMobilmoInDeletePanel reads it.
    /// </summary>
    public void OnPressOkButton()
    {
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        DeleteMobilmoInDeletePanel();
    }

    public void DeleteMobilmoInDeletePanel()
    {
        if (SingletonMonoBehaviour<APIManager>.Instance.isNotReachable)
        {
            return;
        }

        // The player must keep at least one vehicle. With a count of exactly 1, a dialog is shown
        // and no request is sent.
        if (SingletonMonoBehaviour<MobilmoManager>.Instance.m_mobilmoCount == 1)
        {
            SingletonMonoBehaviour<UIManager>.Instance.ShowDialog(Localization.LocalizeKey.D000_Delete_Caption_Can_Not_Once, Localization.LocalizeKey.D000_Delete_Info_Can_Not_Once, () => { }, DIALOG_BACKGROUND_COLOR.WHITE, true, false);
            return;
        }

        _mobilityObject.SetActive(false);

        SingletonMonoBehaviour<UIManager>.Instance.SetLoading(true);

        // Disabled so that a second press cannot send another delete for the same id. OnEnable
        // makes it usable again.
        DelOKButton.interactable = false;

        SingletonMonoBehaviour<ApiMobilityManager>.Instance.SendMobilityDelRequest(SingletonMonoBehaviour<MyPageManager>.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId);
    }



    private void OnEnable()
    {
        DelOKButton.interactable = true;

        // The preview is a full Instantiate of the vehicle object, so each enable makes a new copy
        // that OnDisable must destroy.
        _mobilityObject = Instantiate(SingletonMonoBehaviour<MyPageManager>.Instance.CurrentMobility);
        _mobilityObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _mobilityObject.transform.SetParent(transform);
        // The offset is local to this panel, so the preview moves with the panel and sits in front
        // of it.
        _mobilityObject.transform.localPosition = new Vector3(20f, 87.5f, -450f);

        // Assumes CurrentIndex is a valid index into MyMobilmoItemList and points to the same
        // vehicle as CurrentMobility.
        deleteMobilityName.text = SingletonMonoBehaviour<MyPageManager>.Instance.MyMobilmoItemList[SingletonMonoBehaviour<MyPageManager>.Instance.CurrentIndex].Name ;
    }


    private void OnDisable()
    {
        SingletonMonoBehaviour<MyPageManager>.Instance.SelectMoblityId = 0;
        Destroy(_mobilityObject);

    }
}
