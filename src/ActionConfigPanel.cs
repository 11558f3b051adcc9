/*
 * Wraps the SlideInOut on ConfigPanel so callers can slide the config panel in or out, or snap it
 * to x = 75 with the slider marked off. m_Slider is fetched in Start, so Show, Hide and OnReset
 * need Start to have run first.
 */
using UnityEngine;

public class ActionConfigPanel : MonoBehaviour
{
    public GameObject ConfigPanel;
    private SlideInOut m_Slider;

    public SlideInOut GetSlider()
    {
        return m_Slider;
    }

    public void OnShow()
    {
        Show();
    }

    public void OnReset()
    {
        // Moves the panel directly without a tween. Enable is cleared by hand because no Hide
        // tween runs to clear it.
        this.ConfigPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(75,0);
        m_Slider.Enable = false;
    }

    void Start()
    {
        m_Slider = this.ConfigPanel.GetComponent<SlideInOut>();
    }

    void Update()
    {
    }

    /// <summary> 入力の制御 </summary>
    private bool _IsSelect()
    {
        if (Input.GetMouseButtonDown(0) && SingletonMonoBehaviour<RayManager>.Instance.GetRayTrans(SingletonMonoBehaviour<CameraManager>.Instance.MainCamera))
        {
            // The ray is queried a second time for the transform; the first query only tested
            // whether anything was hit.
            Transform t = SingletonMonoBehaviour<RayManager>.Instance.GetRayTrans(SingletonMonoBehaviour<CameraManager>.Instance.MainCamera);

            if (t.GetComponent<Parts>() || t.GetComponent<Joint>())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> スライダーがONになる関数 </summary>
    public void Show()
    {
        m_Slider.Show();
    }

    public void Hide()
    {
        m_Slider.Hide();
    }
}
