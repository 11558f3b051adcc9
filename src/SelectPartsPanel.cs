/*
 * Switches the parts panel between two lists, the primitive parts list and the action (module)
 * parts list. Index 0 of Scrolls, Tabs and Buttons belongs to the primitive list and index 1 to
 * the module list. PartsBarSwitch holds the selected tab, so the panel reopens on the last choice.
 */
using UnityEngine;
using UnityEngine.UI;
using MiniJSON;
using DG.Tweening;

public class SelectPartsPanel : MonoBehaviour
{
    public PartsBarSwitch PartsBarSwitch;
    public GameObject[] Scrolls;
    public GameObject[] Tabs;
    public GameObject[] Buttons;
    public Button[] SelectButons;

    void OnEnable()
    {
        // The first time the panel opens, it starts on the module tab; the flag on PartsBarSwitch
        // stops this from happening again.
        if (!PartsBarSwitch.PanelFirstSwitch)
        {
            PartsBarSwitch.SelectModuleTab();
            PartsBarSwitch.PanelFirstSwitch = true;
        }
        // Tab 1 shows the module set; any other value shows the primitive set.
        if (PartsBarSwitch.GetSelectTab() == 1)
        {
            Scrolls[0].SetActive(false);
            Scrolls[1].SetActive(true);

            Tabs[0].SetActive(false);
            Tabs[1].SetActive(true);

            Buttons[0].SetActive(false);
            Buttons[1].SetActive(true);
        }
        else
        {
            Scrolls[0].SetActive(true);
            Scrolls[1].SetActive(false);

            Tabs[0].SetActive(true);
            Tabs[1].SetActive(false);

            Buttons[0].SetActive(true);
            Buttons[1].SetActive(false);
        }
    }

    /// <summary>
    /// 뼈대제작 부품 리스트 버튼을 눌렀을때
    /// </summary>
    public void OnSwitchToPrimitivePartsList()
    {
        // 튜토리얼일 경우 무시
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            // During the tutorial the primitive list cannot be chosen; the module switch below has
            // no such guard.
            return;
        }

        PartsBarSwitch.SelectPrimitiveTab();
        Scrolls[0].SetActive(true);
        Scrolls[1].SetActive(false);

        Tabs[0].SetActive(true);
        Tabs[1].SetActive(false);

        Buttons[0].SetActive(true);
        Buttons[1].SetActive(false);

        Buttons[1].SetActive(false);
    }

    /// <summary>
    /// 기능제작 부품 리스트 버튼을 눌렀을때
    /// </summary>
    public void OnSwitchToActionPartsList()
    {
        // Records the choice first, so the next OnEnable restores this tab.
        PartsBarSwitch.SelectModuleTab();
        Scrolls[0].SetActive(false);
        Scrolls[1].SetActive(true);

        Tabs[0].SetActive(false);
        Tabs[1].SetActive(true);

        Buttons[0].SetActive(false);
        Buttons[1].SetActive(true);
    }
}
