/*
 * Handles the my-page menu bar: each button lights one menu icon through MyPageManager, changes
 * scene and logs an analytics tap, and all handlers except OnMoveToMyPage return at once during
 * the tutorial. News and rader each split into a tap handler, which runs the network check, and a
 * change method that moves only when APIManager does not report the network as unreachable. The
 * rank setters write the point text and a gauge fill for a 0 to 1000 scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyPageMenuBar : MonoBehaviour
{
    public Button CreateButton;
    public MypageMenuItem[] MenuItems;
    public Text UserName;
    public MyPageRank Rank;

    /// <summary>
    /// Re-lights menu icon 3 on enable, but only when the scene is already MYPAGE.
    /// </summary>
    void OnEnable()
    {
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MYPAGE)
        {
            SingletonMonoBehaviour<MyPageManager>.Instance.ActivateMenuIcon(3);
        }
    }

    public void OnMoveToCreate()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<MyPageManager>.Instance.MoveToCreateModeSelect();
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.CreateEvent);
    }

    public void OnMoveToNews()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        // The check above runs first, so isNotReachable is read after CheckNetWork has been
        // called.
        OnChangeToNews();
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.MoveToNewsEvent);
    }

    /// <summary>
    /// Also reachable on its own; it keeps its own tutorial guard and moves to NEWS only while the
    /// network is reported reachable.
    /// </summary>
    public void OnChangeToNews()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        if (!SingletonMonoBehaviour<APIManager>.Instance.isNotReachable)
        {
            SingletonMonoBehaviour<MyPageManager>.Instance.ActivateMenuIcon(1);
            SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.NEWS);
        }
    }

    public void OnMoveToBilmoRader()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<APIManager>.Instance.CheckNetWork();
        OnChangedToBilmoRader();
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.MoveToBilmoRaderEvent);
    }

    /// <summary>
    /// Unlike OnChangeToNews this has no tutorial guard; only the tap handler above checks the
    /// tutorial.
    /// </summary>
    public void OnChangedToBilmoRader()
    {
        if (SingletonMonoBehaviour<APIManager>.Instance.isNotReachable)
        {
            return;
        }
        SingletonMonoBehaviour<MyPageManager>.Instance.ActivateMenuIcon(2);
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.BILMO_RADER);
    }

    /// <summary>
    /// No tutorial guard, so returning to my page stays possible during the tutorial.
    /// </summary>
    public void OnMoveToMyPage()
    {
        SingletonMonoBehaviour<MyPageManager>.Instance.ActivateMenuIcon(3);
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.MYPAGE);
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.BackToMyPageEvent);
    }

    public void OnMoveToOther()
    {
        if (SingletonMonoBehaviour<TutorialManager>.Instance.m_bIsTutorial)
        {
            return;
        }
        SingletonMonoBehaviour<MyPageManager>.Instance.ActivateMenuIcon(4);
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.OTHER);
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.MoveToOtherEvent);
    }

    public void SetRankPoint(int point)
    {
        Rank.Point.text = point.ToString();
    }

    /// <summary>
    /// Maps points onto the fill range: for example 250 gives 0.25, and 1000 fills the gauge.
    /// Image.fillAmount clamps values above 1 or below 0.
    /// </summary>
    public void UpdateRankGuage(int point)
    {
        Rank.Guage.fillAmount = point / 1000f; 
    }
}
