/*
 * Scrolls a RawImage background by lowering its UV x offset by 0.0002 per frame. The offset is
 * kept in UIManager, so a new instance resumes from the stored position.
 */
using UnityEngine;
using UnityEngine.UI;


public class UVScroll : MonoBehaviour 
{
	RawImage m_Background;
	
	Vector2 m_vUV = Vector2.zero;


	void Start()
    {
		m_Background = GetComponent<RawImage>();
        m_Background.uvRect = new Rect(SingletonMonoBehaviour<UIManager>.Instance.BackgroundScrollValue.x, 0f, 1f, 1f);
    }

	void Update()
    {
		_Scroll();
	}
    

	void _Scroll()
    {
		SingletonMonoBehaviour<UIManager>.Instance.BackgroundScrollValue.x -= 0.0002f;
		// Only x is changed here; y is read back from the shared value as it stands.
		m_vUV = SingletonMonoBehaviour<UIManager>.Instance.BackgroundScrollValue;
        m_Background.uvRect = new Rect(m_vUV.x, m_vUV.y, 1f, 1f);
    }
}
