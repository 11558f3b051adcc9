/*
 * Turns mouse and touch input into per-frame swipe, flick, pinch and double-tap values that other
 * code reads through the accessor methods. Update clears the one-frame values, records where a
 * press starts, and computes movement while the button is held. LateUpdate then stores the mouse
 * position, so the swipe in the next Update is measured from the previous frame. Pinch combines
 * the scroll wheel with two-finger distance changes.
 */
using UnityEngine;

public class InputManager : SingletonMonoBehaviour<InputManager> {

    private Vector2 m_vPrevClickPos = new Vector2();
    private Vector2 m_vPrevMousePos = new Vector2();

    private float m_StartDis = 0.0f;
    private float m_fPinch = 0.0f;
    private float m_vSwipeX = 0.0f;
    private float m_vSwipeY = 0.0f;
    private float m_vFlickX = 0.0f;    //フリック操作に必要な力
    private float m_vFlickY = 0.0f;    //フリック操作に必要な力
    private bool m_bIsDoubleTap = false;    //ダブルタップが検出されてるか
    private float m_fDoubleTime = 0.0f;     //ダブルタップ判定用タイマー

    void Update()
    {
        m_bIsDoubleTap = false;
        m_vSwipeX = 0.0f;
        m_vSwipeY = 0.0f;

        if (Input.GetMouseButtonDown(0))
        {
            // A press counts as a double tap when it comes less than 0.2 seconds after the
            // previous press. The timer grows at the end of every Update and restarts on each
            // press.
            if (m_fDoubleTime < 0.2f)    //ダブルタップ判定
            {
                m_bIsDoubleTap = true;
            }

            m_fDoubleTime = 0.0f;

            Vector2 pos = Input.mousePosition;
            m_vPrevClickPos = pos;
            m_vPrevMousePos = pos;
        }


        if (Input.GetMouseButton(0))
        {
            Vector2 vTemp = Input.mousePosition;
            // LateUpdate overwrites m_vPrevClickPos every frame. So after the press frame, this is
            // movement since the last frame, not movement since the press.
            m_vSwipeX = vTemp.x - m_vPrevClickPos.x;
            m_vSwipeY = vTemp.y - m_vPrevClickPos.y;

            // The flick values are not cleared at the top of Update. They keep the last held-frame
            // movement, which Flick() reads in the release frame.
            m_vFlickX = vTemp.x - m_vPrevMousePos.x;
            m_vFlickY = vTemp.y - m_vPrevMousePos.y;

            m_vPrevMousePos = Input.mousePosition;
        }

        // Mouse is up
        if (Input.GetMouseButtonUp(0))
        {
        }

        // Starts from the scroll delta each frame. A touch pinch then adds to it.
        m_fPinch = Input.mouseScrollDelta.y;

        if (Input.touchCount >= 2)                  // タッチ数が2つ以上
        {
            Touch t0 = Input.GetTouch(0);   // 1つ目のタッチ情報を取得
            Touch t1 = Input.GetTouch(1);   // 2つ目のタッチ情報を取得

            if (t1.phase == TouchPhase.Began)
            {
                m_StartDis = Vector2.Distance(t0.position, t1.position);
            }
            else if (t0.phase == TouchPhase.Moved && t1.phase == TouchPhase.Moved)
            {
                float dis = Vector2.Distance(t0.position, t1.position);    // 2本指間の距離を取得
                // Fingers moving closer give a positive value, and spreading them gives a negative
                // one. For example, a distance going from 300 to 250 adds 0.5. The new distance is
                // kept so that the next frame measures only its own change.
                m_fPinch += (m_StartDis - dis) / 100.0f;
                m_StartDis = dis;
            }
        }

        m_fDoubleTime += Time.deltaTime;
    }

    void LateUpdate()
    {
        //1フレーム後のUpdateで差分計算を可能にするために値を維持しておく
        m_vPrevClickPos = Input.mousePosition;
    }

    public Vector2 Swipe()
    {
        Vector2 vResult = Vector2.zero;

        // While the UI manager flags a UI click, callers get zero instead of the swipe.
        if (!UIManager.Instance.m_bUIClick)
        {
            vResult = new Vector2(m_vSwipeX, m_vSwipeY);
        }
        return vResult;
    }

    public Vector2 Flick()
    {
        Vector2 vResult = Vector2.zero;

        // Nonzero only in the frame the left button is released.
        if (Input.GetMouseButtonUp(0))
        {
            vResult = new Vector2(m_vFlickX, m_vFlickY);
        }

        return vResult;
    }

    public float Pinch()
    {
        return m_fPinch;
    }

    //ダブルタップ検出
    public bool DoubleTap()
    {
        return m_bIsDoubleTap;
    }
}
