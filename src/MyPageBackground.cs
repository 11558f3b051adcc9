/*
 * Backs the my-page background. It switches mobilities through MyPageManager unless a tutorial is
 * running, and it shows or hides two UI groups by alpha. On start it sorts the loop items and
 * activates the fourth floor.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MyPageBilmoNamePanel
{
    public Text Number;
    public Text Name;
}

public class MyPageBackground : MonoBehaviour
{
    public CanvasGroup BilmoInfos;
    public CanvasGroup SwitchButtons;
    public MyPageBilmoNamePanel BilmoPanel;

    public GameObject[] FloorObjs;
    public GameObject[] LoopObjs;
    public MyPageFloor[] Floors;

    public void OnNextToMobilmo()
    {
        // While the tutorial runs, both switch buttons do nothing.
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<MyPageManager>.Instance.OnPressNextMobilityButton();
    }

    public void OnPrevToMobilmo()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<MyPageManager>.Instance.OnPressPrevMobilityButton();
    }

    /// <summary>
    /// Only alpha is changed; the group's interactable and blocksRaycasts settings stay as they
    /// are.
    /// </summary>
    public void ActiveBilmoInfos(bool active)
    {
        if (active)
        {
            BilmoInfos.alpha = 1.0f;
        }
        else
        {
            BilmoInfos.alpha = 0.0f;
        }
    }

    public void ActiveSwitchButtons(bool active)
    {
        if (active)
        {
            SwitchButtons.alpha = 1.0f;
        }
        else
        {
            SwitchButtons.alpha = 0.0f;
        }
    }

    void Start()
    {
        SingletonMonoBehaviour<MyPageManager>.Instance.SortLoopItem();
        // Index 3 is the fourth floor, so Floors needs at least four entries.
        Floors[3].Active(true);
    }
}
