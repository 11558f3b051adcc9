/*
 * Wires the area list buttons and the map point buttons to area selection, and runs the teleport
 * sequence after a confirmation dialog. A pointer-down on index i centres and shows area i unless
 * a teleport is under way. Confirming kills all tweens, fades the panel out, zooms the feedback
 * effect while raising the camera, then teleports and changes scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class SelectAreaButtonListener : MonoBehaviour {

	public Button GoButton;
    public EventTrigger GoButtonTriggers;
    public Button[] AreaButtons;
    public EventTrigger[] AreaButtonTriggers;
    public WorldMapPanel Panel;

    public void OnTeleportToArea()
    {
        _ConfirmTereport(Panel.IndexArea);
    }

    public void OnAll()
    {
        for (int i = 0; i < AreaButtonTriggers.Length; i++)
        {
            // Unlike OffAll, this leaves GoButtonTriggers as it is.
            AreaButtonTriggers[i].enabled = true;
        }
        for (int i = 0; i < Panel.AreaPoints.Length; i++)
        {
            Panel.AreaPoints[i].Trigger.enabled = true;
        }

    }

    public void OffAll()
    {
        GoButtonTriggers.enabled = false;
        for (int i = 0; i < AreaButtonTriggers.Length; i++)
        {
            AreaButtonTriggers[i].enabled = false;
        }
        for (int i = 0; i < Panel.AreaPoints.Length; i++)
        {
            Panel.AreaPoints[i].Trigger.enabled = false;
        }
    }

    // Use this for initialization
    void Start(){
        // Indices 0 to 8 are hard-wired, so AreaButtons and Panel.AreaPoints both need at least
        // nine entries, each with an EventTrigger component.
        _AttachAreaSelect(0, AreaButtons);
        _AttachAreaSelect(1, AreaButtons);
        _AttachAreaSelect(2, AreaButtons);
        _AttachAreaSelect(3, AreaButtons);
        _AttachAreaSelect(4, AreaButtons);
        _AttachAreaSelect(5, AreaButtons);
        _AttachAreaSelect(6, AreaButtons);
        _AttachAreaSelect(7, AreaButtons);
        _AttachAreaSelect(8, AreaButtons);

        _AttachAreaSelect(0, Panel.AreaPoints[0].AreaPointButton);
        _AttachAreaSelect(1, Panel.AreaPoints[1].AreaPointButton);
        _AttachAreaSelect(2, Panel.AreaPoints[2].AreaPointButton);
        _AttachAreaSelect(3, Panel.AreaPoints[3].AreaPointButton);
        _AttachAreaSelect(4, Panel.AreaPoints[4].AreaPointButton);
        _AttachAreaSelect(5, Panel.AreaPoints[5].AreaPointButton);
        _AttachAreaSelect(6, Panel.AreaPoints[6].AreaPointButton);
        _AttachAreaSelect(7, Panel.AreaPoints[7].AreaPointButton);
        _AttachAreaSelect(8, Panel.AreaPoints[8].AreaPointButton);
    }

    void _AttachAreaSelect(int index, Button[] button)
    {
        // Adds a PointerDown entry alongside any existing ones; index is a parameter, so each
        // listener keeps its own value.
        var trigger = button[index].GetComponent<EventTrigger>();
        var entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((BaseEventData) => { _OnSelectArea(index); });

        trigger.triggers.Add(entry);
    }

    void _AttachAreaSelect(int index, Button button)
    {
        var trigger = button.GetComponent<EventTrigger>();
        var entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((BaseEventData) => { _OnSelectArea(index); });

        trigger.triggers.Add(entry);
    }

    void _OnSelectArea(int index)
    {
        // These two calls run even during a teleport; only the centring, display and analytics
        // below are skipped.
        SingletonMonoBehaviour<WorldMapManager>.Instance.StopRotationMiniPlanet();
        Panel.SelectAreaWhenMove();

        if(SingletonMonoBehaviour<TeleportManager>.Instance.IsMove)
        {
            return; 
        }

        // Only a different area recentres the map; tapping the current one just shows it again.
        if (Panel.IndexArea != index)
        {
            SingletonMonoBehaviour<WorldMapManager>.Instance.OnSelectAreaCenter(index);
            Panel.ShowSelectArea(index);
           
        }
        else
        {
            Panel.ShowSelectArea(index);
        }
        
        // SelectWorldMapEvent is indexed by the same area index, so it needs an entry for each of
        // the nine areas.
        SingletonMonoBehaviour<AnalyticsManager>.Instance.TapEventAnalyticsLog(ConstantManager.SelectWorldMapEvent[index]);
    }

    void _ConfirmTereport(int index)
    {
        
        // The first callback runs on confirmation and starts the teleport; the second does
        // nothing.
        SingletonMonoBehaviour<UIManager>.Instance.ShowDialog
            ( Localization.LocalizeKey.D000_Worldmap_Caption_Confirm
            , Localization.LocalizeKey.D000_Worldmap_Info_Teleport
            , () => { _OnSelectMove(index); }
            , () => { }
            , DIALOG_BACKGROUND_COLOR.BLACK, false, true);
    }

	void _OnSelectMove(int index)
    {
        // Every running tween is stopped before the fade-out is created, so the fade started below
        // is not affected.
        DOTween.KillAll();
        // Setting IsMove makes later area taps return early in _OnSelectArea.
        SingletonMonoBehaviour<TeleportManager>.Instance.IsMove = true;
        GoButtonTriggers.enabled = false;
        var tween = Panel.FadeOut();
        tween.OnComplete(() =>
        {
            _FeedbackEffect(index);
        });
    }


    void _FeedbackEffect( int index)
    {
        Panel.WorldMapEffect.enabled = true;
        float scale = 1;
        // Camera rise and zoom both last 2 s with InCubic, so they finish together.
        Tweener t0 = SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.transform.DOLocalMoveY(15.0f, 2.0f, false).SetEase(Ease.InCubic);
        // scale eases from 1 to 0.8 and is copied into the effect's Scale on each update; at
        // completion the teleport and scene change run.
        DOTween.To(() => scale, (i) => scale = i, 0.8f, 2.0f)
            .SetEase(Ease.InCubic).OnUpdate(() => Panel.WorldMapEffect.Scale = scale).OnComplete(() => _Transition(index));
    }
    void _Transition(int index)
    {
        Panel.ResetPos(false);
        SingletonMonoBehaviour<TeleportManager>.Instance.Move(index);
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.SetActive(true);
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(eSCENETYPE.WORLD);
        // The check runs right after SceneChange, so it only passes if m_SceneType is already
        // WORLD at that point.
        if (SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.WORLD)
        {
            //ある地点をタッチしていた場合に、移動すると機体が生成されず映像も出ませんでした
            SingletonMonoBehaviour<CameraManager>.Instance.MobilityCamera.enabled = false;
        }
    }
}
