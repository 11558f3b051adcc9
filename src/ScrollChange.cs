/*
 * Drags two UI rects with the pointer. A press records the start position, each scroll call moves
 * both rects by the offset from it while the pointer is held, and release stops the drag.
 */
using UnityEngine;

public class ScrollChange : MonoBehaviour {

    private RectTransform rectran;
    public RectTransform recver;

    private bool scrollON;
    private float m_fClickStartPos = 0;

    Vector3 mousePos = new Vector3();

    private void Awake() {
        rectran = this.GetComponent<RectTransform>();
    }

    private void Update() {

        if( SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType == eSCENETYPE.MOBILITY_DNA ) {
            this.ScrollContorllInMouse();
        }
    }

    /// <summary>
    /// マウス系操作
    /// </summary>
    void ScrollContorllInMouse() {
    }

    /// <summary>
    /// マウスを押した時
    /// </summary>
    public void _OnPressDown() {
        Debug.Log( " ---------------" );
        m_fClickStartPos = Input.mousePosition.x;
        mousePos = Input.mousePosition;
        scrollON = true;
    }

    /// <summary>
    /// マウスを離した時
    /// </summary>
    public void _OnPressUp() {
        scrollON = false;
    }

    /// <summary>
    /// スクロールの操作
    /// </summary>
    public void _ScrollControl() {
        if( Input.touchCount > 1 ) {
            return;
        }

        if( scrollON ) {
            // The offset is start minus current, absolute rather than accumulated; e.g. press at
            // (100,200) and now at (130,180) gives (-30,20), placing this rect at x = 30 and
            // recver at y = -20, each with its other axis pinned.
            var savePos = mousePos - Input.mousePosition;


            Debug.Log( "x    " + savePos );

            recver.anchoredPosition = new Vector2( 551f, -savePos.y );
            rectran.anchoredPosition = new Vector2( -savePos.x, -107f );
        }
    }
}
