/*
 * Shows a modal dialog with a tinted, blurred background and one or two buttons, and hides it when
 * a button is pressed. A SetDialog overload activates the panel, colors the background from the
 * enum's table, pushes alpha and blur radius to the material, and can start the fade-in tweens. It
 * then fills the texts, stores the callbacks and lays out the buttons. The button handlers run
 * their callback and then _Hide, which clears the texts and either deactivates at once or tweens
 * out and deactivates in _FadeEnd.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

internal static class DialogBackgroundColorExtensions {
    public static Color GetBackgroundColor(this DIALOG_BACKGROUND_COLOR color) {
        // Indexed by the enum's integer value, so only values 0 and 1 have a color; the alphas 0.4
        // and 0.7 are the same targets FadeIn tweens toward.
        Color[] colorTable = {
            new Color(1.0f, 1.0f, 1.0f, 0.4f),
            new Color(0.0f, 0.0f, 0.0f, 0.7f),
        };

        return colorTable[(int)color];
    }
}

public class Dialog : MonoBehaviour {
    public Image Background;
    public float FadeTime;
    public Text TitleText;
    public Text InfoText;
    public GameObject Panel;
    public Button OkButton;
    public Button NgButton;
    public Button BackButton;
    public Image BackgroundBlur;

    /// <summary>
    /// Target of all blur writes; if it is left empty in the inspector, SetDialog takes the blur
    /// image's material on first use.
    /// </summary>
    public Material Material;
    
    private System.Action OkAction;
    private System.Action NgAction;

    /// <summary>
    /// Remembered so FadeIn can pick its start color and alpha target, while m_bFade tells _Hide
    /// whether a cancel should fade out.
    /// </summary>
    private DIALOG_BACKGROUND_COLOR m_DialogBackground;
    private bool m_bFade;
    /// <summary>
    /// Current blur radius driven by the tweens; FadeIn restarts it at 1 and grows it to 8, and
    /// FadeOut shrinks it back to 1.
    /// </summary>
    private float m_fMaterialRadius;

    private void Init() {
        TitleText.text = string.Empty;
        InfoText.text = string.Empty;
    }

    /// <summary>
    /// Dialog表示(okボタンとngボタン)
    /// </summary>
    /// <param name="pTitle">タイトル</param>
    /// <param name="pInfo">インフォメーション</param>
    /// <param name="okAc">okボタンアクション</param>
    /// <param name="ngAc">ngボタンアクション</param>
    /// <param name="background">ダイアログの背景カラー</param>
    /// <param name="backShow">バックボタン表示または非表示</param>
    /// <param name="isFade">フェードするかどうか</param>
    public void SetDialog( string pTitle, string pInfo, Action okAc, Action ngAc, DIALOG_BACKGROUND_COLOR background = DIALOG_BACKGROUND_COLOR.WHITE, bool backShow = true, bool isFade = false ) {

        if( Material == null ) {
            Material = BackgroundBlur.material;
        }

        m_bFade = isFade;

        m_DialogBackground = background;
        this._Show();

        Background.color = background.GetBackgroundColor();

        _ApplyBackgroundBlurAlpha( Background.color.a );

        // Starts at full blur; with isFade the FadeIn call just after resets background alpha to 0
        // and radius to 1, then animates both back up.
        this._ApplyBackgroundBlurRadius( 8.0f );

        if( m_bFade ) {
			this.FadeIn(FadeTime);
        }

        TitleText.text = pTitle;
        InfoText.text = pInfo;

        OkAction = okAc;
        NgAction = ngAc;

        BackButton.gameObject.SetActive( backShow );
        OkButton.gameObject.SetActive( true );
        NgButton.gameObject.SetActive( true );

        // With two buttons they sit symmetrically at x = ±125; the OK-only overload centers OK at
        // x = 0 instead.
        OkButton.GetComponent<RectTransform>().anchoredPosition = new Vector3( 125f, 118.5f, 0 );
        NgButton.GetComponent<RectTransform>().anchoredPosition = new Vector3( -125f, 118.5f, 0 );
    }

    /// <summary>
    /// Dialog表示(okボタンのみ)
    /// </summary>
    /// <param name="pTitle">タイトル</param>
    /// <param name="pInfo">インフォメーション</param>
    /// <param name="okAc">okボタンアクション</param>
    /// <param name="background">ダイアログの背景カラー</param>
    /// <param name="backShow">バックボタン表示または非表示</param>
    /// <param name="isFade">フェードするかどうか</param>
    public void SetDialog( string pTitle, string pInfo, Action okAc, DIALOG_BACKGROUND_COLOR background = DIALOG_BACKGROUND_COLOR.WHITE, bool backShow = true, bool isFade = false ) {

        if( Material == null ) {
            Material = BackgroundBlur.material;
        }

        m_bFade = isFade;

        m_DialogBackground = background;
        this._Show();

        Background.color = background.GetBackgroundColor();

        _ApplyBackgroundBlurAlpha( Background.color.a );
        _ApplyBackgroundBlurRadius( 8.0f );

        if( m_bFade ) {
			this.FadeIn(FadeTime);
        }

        TitleText.text = pTitle;
        InfoText.text = pInfo;

        // NgAction keeps whatever the last two-button call stored; the NG button is hidden below.
        OkAction = okAc;

        BackButton.gameObject.SetActive( backShow );

        OkButton.gameObject.SetActive( true );
        NgButton.gameObject.SetActive( false );

        OkButton.GetComponent<RectTransform>().anchoredPosition = new Vector3( 0f, 118.5f, 0 );
    }

    /// <summary>
    /// ダイアログの決定ボタン
    /// </summary>
    public void OnOkButton() {
        // The callback runs before the dialog hides, and OK always closes instantly without a
        // fade-out, even when isFade was set.
        OkAction.Invoke();
        this._Hide(true);
    }

    /// <summary>
    /// ダイアログのキャンセルボタン
    /// </summary>
    public void OnNgButton() {
        NgAction.Invoke();
        this._Hide(false);
    }

    /// <summary>
    /// バックボタン
    /// </summary>
    public void OnBackButton() {
        this._Hide(false);
    }

    /// <summary>
    /// Dialog表示
    /// </summary>
    private void _Show() {
        this.gameObject.SetActive( true );
        Panel.SetActive( true );
    }

    /// <summary>
    /// Dialog非表示
    /// </summary>
    /// <param name="isOk">Dialog非表示</param>
	public void _Hide(bool isOk) {
        // Texts are cleared and the panel hidden first in every case, so during a fade-out only
        // the background stays visible until _FadeEnd deactivates the object.
        this.Init();
        Panel.SetActive( false );

        if( isOk ) {
            this.gameObject.SetActive( false );
        } else {
            if( m_bFade ) {
                this.FadeOut(FadeTime);
            } else {
                this.gameObject.SetActive( false );
            }
        }
    }

    /// <summary>
    /// フェードイン
    /// </summary>
    /// <param name="time">時間</param>
    public void FadeIn(float time) {
        float color = 0;
        if( m_DialogBackground == DIALOG_BACKGROUND_COLOR.WHITE ) {
            Background.color = new Color( 1, 1, 1, 0 );
            color = 0.4f;
        } else {
            Background.color = new Color( 0, 0, 0, 0 );
            color = 0.7f;
        }

        // Each update copies the tweened background alpha into the blur material, so blur and tint
        // fade in together over the same time.
        DOTween.ToAlpha( () => Background.color, ( c ) => { Background.color = c; }, color, time )
            .SetEase( Ease.Linear )
            .OnUpdate( () => _ApplyBackgroundBlurAlpha( Background.color.a ) );

        DOTween.To( () => m_fMaterialRadius, ( r ) => { m_fMaterialRadius = r; }, 8.0F, time )
            .SetEase( Ease.Linear )
            .OnStart( () => { m_fMaterialRadius = 1; } )
            .OnUpdate( () => { _ApplyBackgroundBlurRadius( m_fMaterialRadius ); } );
    }

    /// <summary>
    /// フェードアウト
    /// </summary>
    /// <param name="time">時間</param>
    public void FadeOut(float time) {
        DOTween.Pause( Background.gameObject );

        // Only this alpha tween carries the completion callback, so deactivation waits for the
        // tint to reach 0; the radius tween runs with the same duration and ease.
        DOTween.ToAlpha( () => Background.color, ( c ) => { Background.color = c; }, 0, time )
            .SetEase( Ease.Linear )
            .OnUpdate( () => _ApplyBackgroundBlurAlpha( Background.color.a ) )
            .OnComplete( () => this._FadeEnd() );

        DOTween.To( () => m_fMaterialRadius, ( r ) => { m_fMaterialRadius = r; }, 1.0f, time )
            .SetEase( Ease.Linear )
            .OnUpdate( () => { _ApplyBackgroundBlurRadius( m_fMaterialRadius ); } );
    }

    /// <summary>
    /// マテリアルのBlurのAlpha値を設定
    /// </summary>
    /// <param name="alpha">値</param>
    private void _ApplyBackgroundBlurAlpha( float alpha ) {
        Material.SetColor( "_Color", new Color( 1.0f, 1.0f, 1.0f, alpha ) );
    }

    /// <summary>
    /// マテリアルのBlurのRadius値を設定
    /// </summary>
    /// <param name="rad">値</param>
    private void _ApplyBackgroundBlurRadius( float rad ) {
        Material.SetFloat( "_Radius", rad );
    }

    /// <summary>
    /// フェードエンド処理
    /// </summary>
    private void _FadeEnd() {
        this.gameObject.SetActive( false );
    }
}
