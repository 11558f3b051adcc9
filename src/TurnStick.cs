/*
 * Drives the RollHorizontal input axis from a draggable on-screen stick. A UI button turns
 * dragging on through OnTrunButton. Each frame, Update first checks for a release, then moves the
 * stick to the touch or mouse x while dragging is on. A release recentres the stick and zeroes the
 * axis. The start position cached in Start is the centre used for clamping and scaling.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

//! TurnStick class.
/**
 * This class gets touch position TurnUI and sets the value.
 */
public class TurnStick : MonoBehaviour
{
    public Transform TurnUI;  //!<左右の移動を行うUI

    private Vector2 m_vStartPos;  //!< 開始位置を求める
    private Joystick m_TurnStick; //!< 移動を行うスティック

    /// <summary>
    /// Set only by OnTrunButton and cleared on release; _Roll does nothing while it is false.
    /// </summary>
    private bool m_bTurnButton;   //!< 移動を行うかのフラグ

    // Use this for initialization
    void Start()
    {
        m_TurnStick = TurnUI.GetComponent<Joystick>();

        //初期位置を調べます
        m_vStartPos = TurnUI.position;
    }

    // Update is called once per frame
    void Update()
    {
        _Release();
        _Roll();
    }

    /// <summary>
    /// 手を離したときの処理を行います
    /// </summary>
    private void _Release()
    {
        // With two or more touches, the first or second touch ending inside the 0 to 500 px band
        // counts as a release; with fewer touches, a left mouse-up does.
        if (Input.touchCount >= 2)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);
            if (touch0.phase == TouchPhase.Ended)
            {

                if (_IsRollOutRange(touch0.position.x) == false)
                {
                    m_bTurnButton = false;
                    InitRollStick();
                }
            }

            if (touch1.phase == TouchPhase.Ended)
            {
                if (_IsRollOutRange(touch1.position.x) == false)
                {
                    m_bTurnButton = false;
                    InitRollStick();
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            m_bTurnButton = false;
            InitRollStick();
        }
    }

    /// <summary>
    /// 右と左の移動を行います
    /// </summary>
    private void _Roll()
    {
        //モバイルの場合
        if (Input.touchCount >= 2)
        {
            //フラグが立ってなければ入らない。
            if (m_bTurnButton == false)
            {
                return;
            }

            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);

            //キー入力があったときの場合
            if (_IsRollOutRange(touch0.position.x) == false)
            {
                // If both touches are inside the band, touch1 is applied last and decides the
                // stick position.
                SetRollStick(touch0.position.x);
            }

            //キー入力があったときの場合
            if (_IsRollOutRange(touch1.position.x) == false)
            {
                SetRollStick(touch1.position.x);
            }
        }
        else
        {

            //フラグが立ってなければ入らない。
            if (m_bTurnButton == false)
            {
                return;
            }

            // The mouse path follows the cursor x without the band check.
            SetRollStick(Input.mousePosition.x);
        }
    }
    /// <summary>
    /// TrunButtonが押されたときの処理を行います
    /// </summary>
    public void OnTrunButton(bool on)
    {
        m_bTurnButton = on;
    }

    /// <summary>
    /// ロールティックを初期置くに戻します。
    /// </summary>
    private void InitRollStick()
    {
        TurnUI.position = m_vStartPos;
        CrossPlatformInputManager.SetAxis("RollHorizontal", 0.0f);
    }

    /// <summary>
    /// スティックを移動します。引数はスクリーンの座標を指定してください。
    /// </summary>
    /// <param name="x">スクリーンのX座標</param>
    private void SetRollStick(float x)
    {
        _RollStick(x);
    }

    /// <summary>
    ///ロールティックを移動します。
    ///シーンのカメラのRollHorizontalをロールスティック値に合わせて変動してます。
    /// </summary>
    private void _RollStick(float x)
    {
        float tempX = 0;

        // Clamped to the start x plus or minus MovementRange; for example, with start 200 and
        // range 100, x = 350 becomes 300.
        tempX = Mathf.Clamp(x, m_vStartPos.x - m_TurnStick.MovementRange, m_vStartPos.x + m_TurnStick.MovementRange);
        TurnUI.position = new Vector3(tempX, TurnUI.position.y, TurnUI.position.z);

        // Scaled to the range -1 to 1: 300 gives (300 − 200) / 100 = 1, and x = 150 gives -0.5.
        float mag = (tempX - m_vStartPos.x) / m_TurnStick.MovementRange;

        CrossPlatformInputManager.SetAxis("RollHorizontal", mag);
    }

    /// <summary>
    /// 範囲外かどうか ０ ～　５００　を範囲内とする。
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    private bool _IsRollOutRange(float x)
    {
        // Both bounds are inclusive, so x = 500 is in range and 500.1 is out of range.
        return !(0f <= x && x <= 500f);
    }
}
