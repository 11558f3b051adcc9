/*
 * Drifts a RawImage background diagonally while the world map auto-rotates, keeping the offset in
 * UIManager so it carries over between instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMapBackgroundScroll : MonoBehaviour {

    RawImage m_Background;

    Vector2 m_vUV = Vector2.zero;

    void Start()
    {
        m_Background = GetComponent<RawImage>();
        // Starts from the general background offset but uses only its x; y begins at 0.
        SingletonMonoBehaviour<UIManager>.Instance.WorldMapBackgroundScrollValue = SingletonMonoBehaviour<UIManager>.Instance.BackgroundScrollValue;
        m_Background.uvRect = new Rect(SingletonMonoBehaviour<UIManager>.Instance.WorldMapBackgroundScrollValue.x, 0f, 1f, 1f);
    }

    void Update()
    {
        _Scroll();
    }

    void _Scroll()
    {
        if(!SingletonMonoBehaviour<WorldMapManager>.Instance.AutoRotation) { return; }

        // Steps are per frame: at 60 fps x shifts 0.012 per second, one full texture width in
        // about 83 s.
        SingletonMonoBehaviour<UIManager>.Instance.WorldMapBackgroundScrollValue.x -= 0.0002f;
        SingletonMonoBehaviour<UIManager>.Instance.WorldMapBackgroundScrollValue.y -= 0.000125f;

        m_vUV = SingletonMonoBehaviour<UIManager>.Instance.WorldMapBackgroundScrollValue;

        m_Background.uvRect = new Rect(m_vUV.x, m_vUV.y, 1f, 1f);
    }

    public void Move(float x, float y)
    {
        // Offsets start from the current uvRect and are not stored in the shared value, so the
        // next auto-rotation frame replaces them.
        m_vUV.x = m_Background.uvRect.x ;
        m_vUV.y = m_Background.uvRect.y;

        m_Background.uvRect = new Rect( m_vUV.x + x , m_vUV.y +y , 1f, 1f);
    }

    public void MoveX(float x)
    {
        m_vUV.x = m_Background.uvRect.x;
        m_vUV.y = m_Background.uvRect.y;

        m_Background.uvRect = new Rect(m_vUV.x + x, m_vUV.y , 1f, 1f);
    }

    public void MoveY(float y)
    {
        m_vUV.x = m_Background.uvRect.x;
        m_vUV.y = m_Background.uvRect.y;

        m_Background.uvRect = new Rect(m_vUV.x, m_vUV.y + y, 1f, 1f);
    }
}
