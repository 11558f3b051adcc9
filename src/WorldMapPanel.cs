/*
 * Drives a world-map UI screen: on each enable it resets the scene and plays an intro, then lets
 * the player pick an area, preview its name and lead text, and leave to the world scene. The intro
 * is a chain of DOTween callbacks (camera zoom, then frames sliding in, then area buttons blinking
 * in one by one). Each step checks m_bSkip, and SkipAnimation jumps straight to the finished
 * state. The mini planet, camera, skydome and area names come from shared singleton managers, so
 * this panel moves and resets objects it does not own. A click before the intro ends skips it;
 * once the intro ends, clicks no longer skip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Localization;

/// <summary>
/// Inspector fields hold the scene references and tuning values. The private fields cache
/// components or track the intro and selection state across the tween callbacks.
/// </summary>
public class WorldMapPanel : MonoBehaviour
{
    public EventTrigger CloseButtonTrigger;
    public Text Go;
    public Shadow GoOutline;
    public GameObject[] Frames;
    public Sprite[] AreaIcons;
    public CanvasGroup GoButtonGroup;
    public SelectAreaButtonListener SelectButtons;
    public AreaButton[] AreaButtons;
    public AreaSelectPanel SelectPanel;
    public CanvasGroup SelectPanelGroup;
    public AreaPoint[] AreaPoints;
    /// <summary>
    /// Index of the selected area, or -1 when none is selected. ShowSelectArea compares against it
    /// to avoid re-switching, and ResetPos(true) tests it.
    /// </summary>
    public int IndexArea;
    /// <summary>
    /// Multiplier for each area point's distance from the mini planet centre, applied every frame
    /// in _MoveAreaPoint.
    /// </summary>
    public float Offset;
    public AnimationCurve OneBounceEasing;
    public FeedbackEffect WorldMapEffect;
    public CanvasGroup Panel;

    /// <summary>
    /// Shared duration for every tween FadeOut starts, so the planet move, point fade, border fade
    /// and panel fade all end together.
    /// </summary>
    public float FadeOutTime;

    /// <summary>
    /// Cached UI components, filled lazily by _InitWorldMapUI. They are null until its first run,
    /// which ResetPos guards against.
    /// </summary>
    private RectTransform m_RectTransSelectButtons;
    private CanvasGroup[] m_AreaButtonsGroup;
    /// <summary>
    /// One-shot guard for SelectAreaWhenMove. Only _Init clears it, so the move-in plays at most
    /// once per enable.
    /// </summary>
    private bool m_bSelectAreaTween;
    private RectTransform m_RectTransCloseButton;
    private RectTransform[] m_RectTransFrames;
    /// <summary>
    /// True once the intro has finished or been skipped. Each intro step returns early when it is
    /// set, and Update stops calling SkipAnimation.
    /// </summary>
    private bool m_bSkip;

    /// <summary>
    /// Unity runs OnEnable before Start on the first enable, so the first intro begins before Start
    /// has filled the area names.
    /// </summary>
    void OnEnable()
    {
        _Init();
        _StartAnimation();
    }

	void Start ()
    {
        // Writes the localized name and lead text for area slots 0 to 8 into WorldManager. The
        // AreaPoints loop below and ShowSelectArea read these slots back by index.
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(0, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_D_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(0, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_D_Info).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(1, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_P_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(1, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_P_Info).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(2, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_I_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(2, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_I_Info).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(3, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_De_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(3, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_De_Info).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(4, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_Sea_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(4, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_Sea_Info).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(5, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_C_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(5, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_C_Info).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(6, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_W_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(6, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_W_Info).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(7, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_F_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(7, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_F_Info).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaName(8, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_L_Name).Content);
        SingletonMonoBehaviour<WorldManager>.Instance.SetAreaLead(8, SingletonMonoBehaviour<LocalizeManager>.Instance.GetLocalizeTextContents(LocalizeKey.W100_L_Info).Content);

        IndexArea = -1;

        // Area point i shows the name stored in slot i, so AreaPoints order must match the slot
        // order above.
        for ( int i = 0; i < AreaPoints.Length; i++ ) {
            AreaPoints[i].SetName( SingletonMonoBehaviour<WorldManager>.Instance.AreaName( i ) );
        }

        _InitWorldMapUI();
    }

    void Update()
    {
        // Any left click during the intro finishes it at once. After _EndAnimation or a skip sets
        // m_bSkip, clicks here do nothing, so later clicks cannot kill selection tweens.
        if ( Input.GetMouseButtonDown( 0 ) && m_bSkip == false ) {
            SkipAnimation();
        }

        // Runs every frame so the points follow the planet while it rotates.
        _MoveAreaPoint();
    }

    private void _Init()
    {
        // KillAll stops every running DOTween tween in the game, not just this panel's, including
        // any pending intro callbacks from a previous enable.
        DOTween.KillAll();
        WorldMapEffect = SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.GetComponent<FeedbackEffect>();
        m_bSkip = false;
        Panel.alpha = 1f;
        VisibleAreaPointBorders(1f);
        AreaPoints[0].AreaPoints.alpha = 1f;
        WorldMapEffect.enabled = false;
        WorldMapEffect.Scale = 1;
        // ResetPos disables the skydome renderer, so it has to be re-enabled after this call, not
        // before.
        ResetPos();
        SingletonMonoBehaviour<WorldMapManager>.Instance.WorldMapSkydome.GetComponent<MeshRenderer>().enabled = true;
        
        IndexArea = -1;
        m_bSelectAreaTween = false;
        _InitWorldMapUI();
    }

    private void _StartAnimation()
    {
        _ZoomIn();
    }

    private void _ZoomIn()
    {
        // Returns at once when a skip has already happened.
        if ( m_bSkip ) {
            return;
        }

        // Puts the camera, planet, frames and buttons at their start values before any tween reads
        // them. The relative moves in _FrameIn depend on these exact start positions.
        _InitZoomIn();
        _InitFrameIn();
        _InitShowButtons();

        SingletonMonoBehaviour<WorldMapManager>.Instance.PlayReverseRotationMiniPlanet();
        // The camera descends from Y 25, set in _InitZoomIn, to 20 over 1.75 s, and only then do
        // the frames come in.
        SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.transform.DOLocalMoveY( 20, 1.75f ).SetEase( Ease.InCubic )
            .OnComplete( () => _FrameIn() );
    }

    private void _FrameIn()
    {
        if ( m_bSkip ) {
            return;
        }

        SingletonMonoBehaviour<WorldMapManager>.Instance.PlayRotationMiniPlanet();

        float time = 1f;
        float delayTime = 0.25f;
        // The moves are relative to the _InitFrameIn positions and end where _InitSkip places
        // them. Close button: 45.9 - 91.8 = -45.9. Frame 0: 125.7 - 251.4 = -125.7. Frame 1:
        // -167.8 + 335.6 = 167.8. The button list starts when the close button lands at 1 s, while
        // the frames, delayed 0.25 s, finish at 1.25 s.
        m_RectTransCloseButton.DOAnchorPosY( -91.8f, time ).SetEase( OneBounceEasing ).SetRelative()
            .OnComplete( () => _ShowOrderButtons() );
        m_RectTransFrames[0].DOAnchorPosY( -251.4f, time ).SetEase( OneBounceEasing ).SetDelay( delayTime ).SetRelative();
        m_RectTransFrames[1].DOAnchorPosY( 335.6f, time ).SetEase( OneBounceEasing ).SetDelay( delayTime ).SetRelative();
    }
    
    /// <summary>
    /// Reveals the nine button groups in the order 0,5,1,6,2,7,3,8,4, staggered 0.0875 s apart.
    /// Each fades in over 0.1 s, blinks out twice over two 0.0625 s loops, then fades back to 1.
    /// The group at index 4 starts last: 9 × 0.0875 = 0.7875 s, plus 0.1 + 0.125 + 0.0625 gives
    /// about 1.075 s, when _EndAnimation runs. This needs at least nine groups.
    /// </summary>
    private void _ShowOrderButtons()
    {
        if ( m_bSkip ) {
            return;
        }

        float time = 0.1f;
        const float BlinkTime = 0.0625f;
        float delayTime = 0.0875f;

        m_AreaButtonsGroup[0].DOFade( 1, time ).SetDelay( delayTime * 1 )
            .OnComplete( () => { 
                m_AreaButtonsGroup[0].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                    m_AreaButtonsGroup[0].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic );
                } );
        } );
        
        m_AreaButtonsGroup[5].DOFade( 1, time ).SetDelay( delayTime * 2 )
            .OnComplete( () => { 
                m_AreaButtonsGroup[5].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                m_AreaButtonsGroup[5].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic ); 
            } );
        } );

        m_AreaButtonsGroup[1].DOFade( 1, time ).SetDelay( delayTime * 3 )
            .OnComplete( () => { 
            m_AreaButtonsGroup[1].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                m_AreaButtonsGroup[1].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic ); 
            } );
        } );

        m_AreaButtonsGroup[6].DOFade( 1, time ).SetDelay( delayTime * 4 ).OnComplete( () => {
            m_AreaButtonsGroup[6].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                m_AreaButtonsGroup[6].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic ); 
            } );
        } );
        
        m_AreaButtonsGroup[2].DOFade( 1, time ).SetDelay( delayTime * 5 )
            .OnComplete( () => { 
                m_AreaButtonsGroup[2].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                    m_AreaButtonsGroup[2].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic ); 
            } );
        } );
        
        m_AreaButtonsGroup[7].DOFade( 1, time ).SetDelay( delayTime * 6 )
            .OnComplete( () => { 
                m_AreaButtonsGroup[7].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                    m_AreaButtonsGroup[7].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic ); 
                } );
        } );
        
        m_AreaButtonsGroup[3].DOFade( 1, time ).SetDelay( delayTime * 7 )
            .OnComplete( () => { 
            m_AreaButtonsGroup[3].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                m_AreaButtonsGroup[3].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic ); 
            } );
        } );
        
        m_AreaButtonsGroup[8].DOFade( 1, time ).SetDelay( delayTime * 8 )
            .OnComplete( () => { 
            m_AreaButtonsGroup[8].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                m_AreaButtonsGroup[8].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic ); 
            } );
        } );
        
        m_AreaButtonsGroup[4].DOFade( 1, time ).SetDelay( delayTime * 9 )
            .OnComplete( () => { 
            m_AreaButtonsGroup[4].DOFade( 0, BlinkTime ).SetEase( Ease.OutCubic ).SetLoops( 2 ).OnComplete( () => {
                // Only this last button's chain ends the intro; the others just finish their
                // blink.
                m_AreaButtonsGroup[4].DOFade( 1, BlinkTime ).SetEase( Ease.OutCubic ).OnComplete( () => {
                    _EndAnimation();
                } );
            } );
        } );
    }

    private void _InitZoomIn()
    {
        // The close button and area buttons stay off during the intro so input cannot start a
        // selection mid-animation.
        CloseButtonTrigger.enabled = false;
        SelectButtons.OffAll();
        SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.transform.SetLocalPos( 0, 25, 0 );
        // This sets the world-space angles of the planet's parent, while ResetPos and _InitSkip
        // use other values for this transform.
        SingletonMonoBehaviour<WorldManager>.Instance.MiniPlanet.transform.parent.eulerAngles = new Vector3( -16.5f, -89.5f, -94 );
    }

    private void _InitFrameIn()
    {
        m_RectTransCloseButton.anchoredPosition = new Vector2( 45.9f, 45.9f );
        m_RectTransFrames[0].anchoredPosition = new Vector2( 0, 125.7f );
        m_RectTransFrames[1].anchoredPosition = new Vector2( 0, -167.8f );
    }

    private void _InitShowButtons()
    {
        for ( int i = 0; i < m_AreaButtonsGroup.Length; i++ ) {
            m_AreaButtonsGroup[i].alpha = 0;
        }
        for ( int i = 0; i < SelectButtons.AreaButtons.Length; i++ ) {
            SelectButtons.AreaButtons[i].enabled = false;
        }
    }

    /// <summary>
    /// Sets the same end state the full intro reaches: the camera at Y 20, the frame and
    /// close-button positions from _FrameIn, all button groups opaque, and all inputs on.
    /// </summary>
    private void _InitSkip()
    {
        CloseButtonTrigger.enabled = true;
        SelectButtons.OnAll();
        SingletonMonoBehaviour<CameraManager>.Instance.WorldMapCamera.transform.SetLocalPos( 0, 20, 0 );
        SingletonMonoBehaviour<WorldManager>.Instance.MiniPlanet.transform.parent.eulerAngles = new Vector3( 0f, -90f, -90f );

        m_RectTransCloseButton.anchoredPosition = new Vector2( 45.9f, -45.9f );
        m_RectTransFrames[0].anchoredPosition = new Vector2( 0, -125.7f );
        m_RectTransFrames[1].anchoredPosition = new Vector2( 0, 167.8f );
        for ( int i = 0; i < m_AreaButtonsGroup.Length; i++ ) {
            m_AreaButtonsGroup[i].alpha = 1;
        }
        for ( int i = 0; i < SelectButtons.AreaButtons.Length; i++ ) {
            SelectButtons.AreaButtons[i].enabled = true;
        }
    }

    /// <summary>
    /// Setting m_bSkip here stops Update from treating later clicks as a skip.
    /// </summary>
    private void _EndAnimation()
    {
        for ( int i = 0; i < SelectButtons.AreaButtons.Length; i++ ) {
            SelectButtons.AreaButtons[i].enabled = true;
        }
        CloseButtonTrigger.enabled = true;
        SelectButtons.OnAll();
        m_bSkip = true;
    }

    private void _MoveAreaPoint()
    {
        for ( int i = 0; i < AreaPoints.Length; i++ ) {
            // The world map manager supplies a direction for area i, and that direction is scaled
            // by Offset. For example, direction (0,1,0) with Offset 2 gives a local position of
            // (0,2,100) once the depth is added.
            Vector3 pos = SingletonMonoBehaviour<WorldMapManager>.Instance.DirectionFromMiniPlanetCenter( i ) * Offset;
            const float depth = 100f;
            AreaPoints[i].transform.SetLocalPos( pos.x, pos.y, pos.z + depth );
        }
    }

    private void _InitWorldMapUI()
    {
        // The null checks make the component lookups run only once. AreaButtons is rebuilt from
        // SelectButtons and replaces any inspector value.
        if ( m_AreaButtonsGroup == null ) {
            AreaButtons = new AreaButton[SelectButtons.AreaButtons.Length];
            m_AreaButtonsGroup = new CanvasGroup[SelectButtons.AreaButtons.Length];

            for ( int i = 0; i < SelectButtons.AreaButtons.Length; i++ ) {
                AreaButtons[i] = SelectButtons.AreaButtons[i].GetComponent<AreaButton>();
                m_AreaButtonsGroup[i] = SelectButtons.AreaButtons[i].GetComponent<CanvasGroup>();
            }

            m_RectTransSelectButtons = SelectButtons.GetComponent<RectTransform>();
        }

        if ( m_RectTransCloseButton == null ) {
            m_RectTransCloseButton = CloseButtonTrigger.GetComponent<RectTransform>();
        }

        if ( m_RectTransFrames == null ) {
            // The array is sized by Frames.Length, but only the first two entries are filled.
            // Frames needs at least two elements.
            m_RectTransFrames = new RectTransform[Frames.Length];
            m_RectTransFrames[0] = Frames[0].GetComponent<RectTransform>();
            m_RectTransFrames[1] = Frames[1].GetComponent<RectTransform>();
        }

        // Hides the Go button and select panel. This puts the Go button's alpha below 0.5 again,
        // so the next ShowSelectArea replays its fade-in.
        _Hide();

        if ( AreaButtons.Length != 0 ) {
            for ( int i = 0; i < AreaButtons.Length; i++ ) {
                AreaButtons[i].Reset();
            }
        }

        for ( int i = 0; i < AreaPoints.Length; i++ ) {
            AreaPoints[i].Reset();
        }

        SelectPanel.Init();
    }

    private void _Show()
    {
        // The alpha test stops repeated selections from restarting the Go-button animation while
        // it is already visible.
        if ( GoButtonGroup.alpha < 0.5f ) {
            const float time = 1f;
            const float whiteColorAlpha = 0.0f;
            const float blackColorAlpha = 0.0f;
            GoButtonGroup.alpha = 1f;
            SelectPanelGroup.alpha = 1f;
            // The text starts as transparent white and the outline as transparent cyan. Both
            // alphas are then tweened over one second.
            Go.color = new Color( 1f, 1f, 1f, whiteColorAlpha );
            GoOutline.effectColor = new Color( 0f, 1f, 1f, blackColorAlpha );

            const float  normal = 8f / 255f;
            const float move = 32f / 255f;

            // The text reaches full alpha over 1 s. At the same time the outline rises to 32/255
            // with InExpo. When the text finishes, the outline settles back to 8/255 over 0.125 s.
            DOTween.ToAlpha( () => Go.color, i => Go.color = i, 1f, time )
                .SetEase( Ease.OutSine )
                .OnComplete( () => {
                DOTween.ToAlpha( () => GoOutline.effectColor, color => GoOutline.effectColor = color, normal, time * 0.125f );
            } );

            DOTween.ToAlpha( () => GoOutline.effectColor, color => GoOutline.effectColor = color, move, time )
                .SetEase( Ease.InExpo);
            SelectButtons.GoButtonTriggers.enabled = true;
        }
    }

    private void _Hide()
    {
        GoButtonGroup.alpha = 0;
        SelectPanelGroup.alpha = 0;
    }

    public void OnWorldMapEnd()
    {
        // Leaving is ignored while a teleport is in progress.
        if ( SingletonMonoBehaviour<TeleportManager>.Instance.IsMove ) {
            return;
        }

        // Tweens are killed before ResetPos so none can move the planet again after the reset and
        // before the scene change.
        DOTween.KillAll(); 
        ResetPos(true);
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange( eSCENETYPE.WORLD );
    }

    public void ShowSelectArea(int index)
    {
        // Selecting a new area resets every button and point, marks only the chosen one, and moves
        // its button to the last sibling so it draws above the others. The index must be valid for
        // AreaIcons, AreaButtons and AreaPoints. Choosing the same area again only calls _Show.
        if ( AreaButtons.Length != 0 ) {
            if ( IndexArea != index ) {
                SelectPanel.Switch( AreaIcons[index], SingletonMonoBehaviour<WorldManager>.Instance.AreaName( index ), SingletonMonoBehaviour<WorldManager>.Instance.AreaLead( index ) );
                for ( int i = 0; i < AreaButtons.Length; i++ ) {
                    AreaButtons[i].Reset();
                }
                for ( int i = 0; i < AreaPoints.Length; i++ ) {
                    AreaPoints[i].Reset();
                }
                AreaButtons[index].SelectDecided();
                AreaPoints[index].SelectAreaPoint();
                AreaButtons[index].transform.SetAsLastSibling();
            }
            _Show();
            IndexArea = index;
        }
    }

    public void SelectAreaWhenMove()
    {
        if ( m_bSelectAreaTween ) {
            return;
        }

        const float time = 1;
        const float distance = 1.5f;
        // Moves the planet's grandparent forward to Z 1.5 and brings the select buttons to local Y
        // 0, both over 1 s. FadeOut moves the grandparent back to Z 0.
        SingletonMonoBehaviour<WorldManager>.Instance.MiniPlanet.transform.parent.parent.transform.DOLocalMoveZ( distance, time ).SetEase( Ease.OutExpo );
        SelectButtons.transform.DOLocalMoveY( 0, time ).SetEase( Ease.OutExpo );
        m_bSelectAreaTween = true;
    }

    public void ResetPos(bool isResetLocalEulerAngles = false)
    {
        SingletonMonoBehaviour<WorldMapManager>.Instance.WorldMapSkydome.GetComponent<MeshRenderer>().enabled = false;
        // The planet's own rotation is zeroed only when asked to and when an area has been
        // selected.
        if ( isResetLocalEulerAngles == true && IndexArea != -1 ) {
            SingletonMonoBehaviour<WorldManager>.Instance.MiniPlanet.transform.localEulerAngles = Vector3.zero;
        }
        SingletonMonoBehaviour<WorldManager>.Instance.MiniPlanet.transform.parent.parent.SetLocalPos( 0, 0, 0 );
        // Puts the planet's grandparent back at the origin with rotation (0,-90,-90), and zeroes
        // the parent and skydome rotations.
        SingletonMonoBehaviour<WorldManager>.Instance.MiniPlanet.transform.parent.parent.localEulerAngles = new Vector3( 0, -90, -90 );
        SingletonMonoBehaviour<WorldManager>.Instance.MiniPlanet.transform.parent.localEulerAngles = Vector3.zero;
        SingletonMonoBehaviour<WorldMapManager>.Instance.WorldMapSkydome.transform.localEulerAngles = Vector3.zero;

        // On the first enable, _Init calls this before _InitWorldMapUI has cached the rect, so the
        // checks skip the offsets then.
        if ( m_RectTransSelectButtons ) {
            m_RectTransSelectButtons.offsetMax = new Vector2( -25, -150 );
        }
        if ( m_RectTransSelectButtons ) {
            m_RectTransSelectButtons.offsetMin = new Vector2( 0, 0 );
        }
    }

    public void SkipAnimation()
    {
        // Kills every tween first, so the pending intro callbacks cannot run after the final state
        // is set.
        DOTween.KillAll();
        _InitSkip();
        SingletonMonoBehaviour<WorldMapManager>.Instance.PlayRotationMiniPlanet();
        m_bSkip = true;
    }
    
    /// <summary>
    /// Returns only the panel fade, which a caller can wait on. The other tweens run on their own
    /// with the same FadeOutTime and finish at the same moment.
    /// </summary>
    public Tweener FadeOut()
    {
        const Ease ease = Ease.OutCubic;
        SingletonMonoBehaviour<WorldManager>.Instance.MiniPlanet.transform.parent.parent.transform.DOLocalMoveZ( 0, FadeOutTime ).SetEase( Ease.OutExpo );
        AreaPoints[0].AreaPoints.DOFade( 0, FadeOutTime ).SetEase( ease );
        float alpha = 1f;
        // A captured local float is tweened from 1 to 0. Each update pushes its value to every
        // border through VisibleAreaPointBorders.
        DOTween.To( () => alpha ,
            (float i) => {
                alpha = i;
            } ,
            0 , FadeOutTime ).OnUpdate(() =>
            {
                VisibleAreaPointBorders( alpha );
            });

        return Panel.DOFade(0, FadeOutTime).SetEase(ease);
    }

    /// <summary>
    /// Sets the "_Color" property of each point's line material to white with the given alpha. A
    /// value of 1 shows the borders fully and 0 hides them.
    /// </summary>
    public void VisibleAreaPointBorders( float alpha )
    {
        for ( int i = 0; i < AreaPoints.Length; i++ ) {
            AreaPoints[i].Line.material.SetColor( "_Color", new Color( 1,1,1,alpha ));
        }
    }
}
