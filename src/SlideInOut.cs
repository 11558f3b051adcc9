//*************************************************************
// CLASS   : スライドイン・アウトに関するクラス
// FUNCTION: 外部から影響を受けず、スライドのON・OFFが可能
//*************************************************************
using UnityEngine;
using DG.Tweening;

public class SlideInOut : MonoBehaviour
{
    /// <summary>
    /// The tween lasts Speed times Raito; for example, Raito 2 makes a 0.75-second slide.
    /// </summary>
    private float Speed = 0.375f; //スピード

    public float Raito = 1.0f; //倍率

    private DG.Tweening.Ease EaseType = DG.Tweening.Ease.OutCubic; //スライドのイージング

    /// <summary>
    /// Show sets this as its tween starts, and Hide clears it only once its tween completes, so it
    /// still reads true during a hide.
    /// </summary>
    public bool Enable; //オン・オフ判定(外部で判定したい場合はこの変数が使われる）

    public Vector2 ActivePos; //アクティブ状態のポジション座標

    public Vector2 NonActive; //非アクティブ状態のポジション座標

    private RectTransform m_RectTransform; //このコンポーネントがアタッチされているRectTransform

    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so Show works as soon as the object becomes active.
        m_RectTransform = GetComponent<RectTransform>();
    }

    public Tweener Show()
    {
        // Only the x coordinate is animated; y stays where it is.
        return m_RectTransform.DOAnchorPosX(ActivePos.x, Speed * Raito, false).SetEase(EaseType).OnStart(() =>
        {
            Enable = true;
        });
    }

    public Tweener Hide()
    {
        return m_RectTransform.DOAnchorPosX(NonActive.x, Speed * Raito, false).SetEase(EaseType).OnComplete(() =>
        {
            Enable = false;
        });
    }
}
