/*
 * Ties a slider to one numbered lever channel of PlayerMobilmoManager. ChangeValue and ResetValue
 * set Value and pass it to the manager. Presses past the ActionLever thresholds set Value to 1 or
 * -1, and Update writes Value back into the slider each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Lever : MonoBehaviour, IPointerDownHandler
{
	public int LeverNum;
	private Slider m_Lever;
	private ActionLever m_ActionLever;
	public float Value
	{
		get { return m_fValue; }
		private set { m_fValue = value; }
	}

	private float m_fValue;
	private float pre_value;

	public void ChangeValue()
	{
		Value = m_Lever.value;

		SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.LeverChangeValue(LeverNum, m_Lever.value);
		// Analytics fire only when the previous value was exactly 0, so each move away from rest
		// logs once; LeverNum indexes the event names.
		if(pre_value == 0.0f ){
			// アクションレバーのアナリティクス送信
			SingletonMonoBehaviour<AnalyticsManager>.Instance.SwipeEventAnalyticsLog(ConstantManager.LeverControlEvent[LeverNum]);
		}
		pre_value = Value;
	}

	public void ResetValue()
	{
		Value = 0.0f;
		// プレイヤーの動きを渡す
		SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.LeverChangeValue(LeverNum,0.0f);
	}

	/// <summary>
	/// With LeverUp 600 and LeverDown 200, a press at y 700 gives 1, at 100 gives -1, and at 400
	/// leaves Value unchanged.
	/// </summary>
	public void OnPointerDown(PointerEventData data)
	{
		var position = data.position.y;
		if (m_ActionLever.LeverUp < position){
			SingletonMonoBehaviour<PrizedManager>.Instance.getBarragePhDPrized(); //追加分ポイント付与
			Value = 1.0f;
		}
		if (m_ActionLever.LeverDown > position){
			SingletonMonoBehaviour<PrizedManager>.Instance.getBarragePhDPrized(); //追加分ポイント付与
			Value = -1.0f;
		}
	}

	private void Start()
	{
		m_Lever = GetComponent<Slider>();
		m_ActionLever = transform.parent.parent.GetComponent<ActionLever>();
		Value = m_Lever.value;
	}

	private void Update()
	{
		m_Lever.value = Value;
	}
}
