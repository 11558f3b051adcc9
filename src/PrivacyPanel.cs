/*
 * Privacy screen. OnExpandFrameArea eases the label to y -50 and the text panel to y -80 over 0.5
 * seconds, only once. Closing resets them to -100 and -150, clears IsScrolled, and returns to the
 * previous scene.
 */
using UnityEngine;
using DG.Tweening;

public class PrivacyPanel : MonoBehaviour
{
    public RectTransform Label;
    public RectTransform ScrollTextPanel;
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
        // IsScrolled blocks repeat expansion until _ResetScrollPos clears it.
        if (IsScrolled) return;
        var time = 0.5f;
        Label.DOAnchorPosY(-50f, time).SetEase(Ease.OutQuad);
        ScrollTextPanel.DOAnchorPosY(-80f, time).SetEase(Ease.OutQuad);
        IsScrolled = true;
    }

    private void _ResetScrollPos()
    {
        IsScrolled = false;
        Label.anchoredPosition = new Vector3(0f, -100f);
        ScrollTextPanel.anchoredPosition = new Vector3(0f, -150f);
    }
}
