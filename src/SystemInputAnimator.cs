/*
 * Runs the name-input stage as a chain of one-shot steps polled from Update. Once the circles
 * report that fade-in is done, the name label and two panels fade in. After the input panel
 * finishes, the counter counts to 100 and blinks, then the label fades and the circles hide. When
 * the circles finish fading out, the name panel is swapped for the success panel, and _Finish
 * activates Successful and deactivates this object. Each step is latched by its own bool so it
 * starts only once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class SystemInputAnimator : MonoBehaviour
{
	public GameObject Successful;
	public GameObject Circles;

	public Text YourNameText;
	public Text NameText;
	public RectTransform SuccessPanelRectTrans;

    /// <summary>
    /// Needs at least two items: index 0 moves and tilts as well as fading, while index 1 only
    /// fades.
    /// </summary>
    public InputPanelItem[] Items = null;
    public LoadCountAnimator LoadCountAnimator = null;

    public float ShowYourNameTime;
    public float ShowNameTime;
    public float ShowInputPanelTime;

    public float HideYourNameTime;
    public float HideNameTime;
    public float HideInputPanelTime;

    //_____________________________________________
    private SystemInputCircles m_Circles;

    private bool m_bShow = false;
    private bool m_bHide = false;

    private bool m_bLoading = false;
    private bool m_bConter = false;

    private bool m_bHideName = false;
    private bool m_bFlash = false;

    void Start ()
	{
		_Init();
	}

	void Update ()
	{
		_ShowAll();
		_Loading();
		_HideAll();
	}

	void _Init()
	{
		m_Circles = Circles.GetComponent<SystemInputCircles>();

		_LoadUserName();

		m_bShow = false;
		m_bHide = false;

		m_bLoading = false;
		m_bConter = false;

		m_bHideName = false;
		m_bFlash = false;
    }
    void _LoadUserName()
    {
		NameText.text = SingletonMonoBehaviour<ApiUserManager>.Instance.userName;
    }
    void _ShowAll()
    {
        if (m_bShow == true)
            return;

        if (m_Circles.FadeInFinish() == true)
        {
            m_bShow = true;

            //____________________________________
            _Show();
        }
    }
    void _Show()
    {
        DOTween.ToAlpha(() => YourNameText.color, color => YourNameText.color = color, 1f, ShowYourNameTime)
        .SetEase(Ease.Linear)
        .OnStart
        (
            () =>
            {
                YourNameText.color = new Color(1f, 1f, 1f, 0f);
            }
        );

        // The +95 degree local tilt is added to the current rotation; _HideName later adds -95
        // degrees, which returns the item to its starting angle.
        Items[0].RectTrans.DOLocalRotate(new Vector3(95f, 0f, 0f), ShowNameTime, RotateMode.LocalAxisAdd).SetDelay(0.25f).SetEase(Ease.OutQuint);
        Items[0].FadeIn(ShowNameTime, 0.25f);
        Items[1].FadeIn(ShowInputPanelTime, 0.50f);

        // Fires when the Items[1] fade-in ends, which is its 0.5 s delay plus ShowInputPanelTime,
        // for example 1.5 s when that time is 1.
        DOVirtual.DelayedCall(ShowInputPanelTime + 0.5f, () =>
        {
            _OnLoading();
        });
    }
    void _OnLoading()
    {
        m_bLoading = true;
    }
    void _Loading()
    {
        if (m_bLoading == false)
            return;

        // m_bConter keeps the count-up from restarting on later frames while m_bLoading stays
        // true.
        if (m_bConter == false)
        {
            m_bConter = true;

            LoadCountAnimator.CountUp(3f);
        }
    }

    /// <summary>
    /// Steps are checked latest-first, so each early return skips only checks whose stages are
    /// already done; the real order is count-up done, blink, label hide, circles fade out, then the
    /// name panel swap.
    /// </summary>
    void _HideAll()
    {
        if (m_bHideName == true)
            return;

        if (m_Circles.FadeOutFinish() == true)
        {
            m_bHideName = true;

            //________________________________
            _HideName();
        }

        if (m_bHide == true)
            return;

        if (LoadCountAnimator.IsCompleteToBlink == true)
        {
            m_bHide = true;

            //___________________________________
            _HideYourName();
        }

        if (m_bFlash == true)
            return;

        if (LoadCountAnimator.IsCompleteToCountUp == true)
        {
            m_bFlash = true;

            //___________________________________
            LoadCountAnimator.Blink(0.25f);
        }
    }
    void _HideYourName()
    {
        DOTween.ToAlpha(() => YourNameText.color, color => YourNameText.color = color, 0f, HideYourNameTime)
        .SetEase(Ease.Linear)
        .OnStart
        (
            () =>
            {
                YourNameText.color = new Color(1f, 1f, 1f, 1f);
            }
        );

        // Starts the panel and circle hide at the moment the label fade ends.
        DOVirtual.DelayedCall(HideYourNameTime, () =>
        {
            _HideInputPanel();
        });
    }
    void _HideInputPanel()
    {
        Items[1].FadeOut(HideInputPanelTime);

		m_Circles.HideCircles();
    }
    void _HideName()
    {
		SuccessPanelRectTrans.gameObject.SetActive(true);

        SuccessPanelRectTrans.DOAnchorPosY(0f, HideNameTime).SetEase(Ease.OutCubic);
		SuccessPanelRectTrans.DOLocalRotate(new Vector3(-80f, 0f, 0f), HideNameTime, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic);
        //_____________________________________________________
        Items[0].RectTrans.DOAnchorPosY(-45f, HideNameTime).SetEase(Ease.OutQuint).OnComplete
        (
            () =>
            {
                _Finish();
            }
        );
        Items[0].RectTrans.DOLocalRotate(new Vector3(-95f, 0f, 0f), HideNameTime, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuint);
        Items[0].FadeOut(HideNameTime);
    }
	void _Finish()
	{
		Successful.SetActive(true);
        // Deactivating this object stops its Update polling, so none of these steps runs again.
        this.gameObject.SetActive(false);
    }
}
