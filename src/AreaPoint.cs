/*
 * Holds one map point's unselected and selected visuals and swaps them. Selecting cross-fades the
 * unselected group out and the selection group in over one second; Reset cancels those fades and
 * snaps back to the unselected state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class AreaPoint : MonoBehaviour {

    public EventTrigger Trigger;
    public CanvasGroup AreaPoints;
    public CanvasGroup Unselected;
    public CanvasGroup Selection;
    public Text UnselectedName;
    public Text SelectionName;
    public LineRenderer Line;
    public Button AreaPointButton;

    public void SelectAreaPoint()
    {
        _Play();
    }

    public void Reset()
    {
        // Killing by the CanvasGroup targets stops any running DOFade, so it cannot override the
        // alphas set below.
        DOTween.Kill(Unselected);
        DOTween.Kill(Selection);
        ActiveSelection(false);
        ActiveUnselected(true);
    }

    public void SetName(string name)
    {
        // Both labels get the same text, so the name reads the same in either state.
        UnselectedName.text = name;
        SelectionName.text = name;
    }
    public void ActiveSelection(bool active)
    {
        if (active)
        {
            Selection.alpha = 1.0f;
        }
        else
        {
            Selection.alpha = 0.0f;
        }
    }

    public void ActiveUnselected(bool active)
    {
        if (active)
        {
            Unselected.alpha = 1.0f;
        }
        else
        {
            Unselected.alpha = 0.0f;
        }
    }

    void _Play()
    {
        float time = 1.0f;
        Unselected.DOFade(0, time).SetEase(Ease.OutExpo);
        Selection.DOFade(1, time).SetEase(Ease.OutExpo);
    }
}
