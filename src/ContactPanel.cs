/*
 * Contact screen layout. OnExpandFrameArea eases the label to y -50 and the scroll panel to y -80
 * over 0.5 seconds. Closing puts the label, scroll panel and dialog back at their reset positions,
 * then returns to the previous scene.
 */
using UnityEngine;
using DG.Tweening;

public class ContactPanel : MonoBehaviour
{
    public RectTransform Label;
    public RectTransform ScrollPanel;
    public RectTransform Dialog;

    public bool IsScrolled;

    void Start()
    {
        IsScrolled = false;
    }

    public void OnCloseToOtherReturn()
    {
        _ResetScrollPos();
        SingletonMonoBehaviour<SceneManager>.Instance.SceneChange(SingletonMonoBehaviour<SceneManager>.Instance.PreviousTo());
    }

    public void OnExpandFrameArea()
    {
        // IsScrolled makes the expansion happen only once; only _ResetScrollPos clears it.
        if (IsScrolled) return;
        var time = 0.5f;
        Label.DOAnchorPosY(-50f, time).SetEase(Ease.OutQuad);
        ScrollPanel.DOAnchorPosY(-80f, time).SetEase(Ease.OutQuad);
        IsScrolled = true;
    }

    private void _ResetScrollPos()
    {
        IsScrolled = false;
        Label.anchoredPosition = new Vector3(0f, -100f);
        ScrollPanel.anchoredPosition = new Vector2(0f, -150f);
        this.Dialog.anchoredPosition = new Vector2(0f, 250f);
    }
}
