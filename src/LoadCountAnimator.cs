/*
 * Shows a 0-to-100 counter and a blink on a Text, and raises completion flags that
 * SystemInputAnimator polls to move to its next stage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadCountAnimator : MonoBehaviour
{
    public Text Text;
    public bool IsCompleteToCountUp = false;
    public bool IsCompleteToBlink = false;

    //_____________________________________________
    private int sCountNum = 0;
    public int CountNum
    {
        get
        {
            return sCountNum;
        }
        set
        {
            sCountNum = value;

            Text.text = sCountNum.ToString();
        }
    }

    void Start()
    {
        IsCompleteToCountUp = false;
        IsCompleteToBlink = false;
    }

    public void CountUp(float time)
    {
        CountNum = 0;

        // Tweens an int through the CountNum property, so each step rewrites the Text; with time 3
        // the count climbs about 33 per second.
        DOTween.To(
			()=>CountNum, 
			i=>CountNum = i, 
			100, 
            time
        )
        .SetEase(Ease.Linear)
        .OnComplete
        (
            () =>
            {
                IsCompleteToCountUp = true;
            }
        );
    }

    public void Blink( float time )
    {
        DOTween.ToAlpha(() => Text.color, color => Text.color = color, 0f, time)
        .SetEase(Ease.OutCubic)
        .SetLoops(6, LoopType.Yoyo)
        .OnComplete
        (
            () =>
            {
                IsCompleteToBlink = true;
            }
        );
    }
}
