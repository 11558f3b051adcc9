/*
 * Spins two UI rings in opposite directions about z. Each frame a ring turns ten times its speed
 * field in degrees, so an OutsideSpeed of 0.5 turns the outer ring -5 degrees.
 */
using UnityEngine;

public class GuageRotater : MonoBehaviour
{
	public RectTransform Outside;
	public RectTransform Inside;
	public float OutsideSpeed;
	public float InsideSpeed;

	private Vector3 m_vRotOutside; //外側の回転
	private Vector3 m_vRotInside; //内側の回転


	//初期化、値の設定
	private void Start()
	{
		m_vRotOutside = new Vector3 (0, 0, -OutsideSpeed * 10);
		m_vRotInside = new Vector3 (0, 0, InsideSpeed * 10);
	}

	//毎フレーム
	private void Update()
	{
		Outside.Rotate (m_vRotOutside);
		Inside.Rotate (m_vRotInside);
	}
}
