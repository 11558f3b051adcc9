/*
 * Spins a given transform in place from horizontal swipe input, gated by a flag that Enable,
 * Disable and the two event-data handlers switch.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRotater : MonoBehaviour
{
	private bool m_bRotateSwipe = true;

	public void Enable()
    {
		m_bRotateSwipe = true;
	}

	public void Disable()
    {
		m_bRotateSwipe = false;
	}

	public void Rotate( Transform trans )
	{
		if (!m_bRotateSwipe)
			return;

		if (SingletonMonoBehaviour<WorldManager>.Instance.isActionSettingInWorld)
			return;

		// Only the x part of the scaled swipe is used. A swipe of 10 turns the transform 3 degrees
		// about its own up axis through its own position.
		Vector2 tempSwipe = SingletonMonoBehaviour<InputManager>.Instance.Swipe() * 0.3f;

		if( tempSwipe != Vector2.zero )
		{
			if (trans != null)
			{
				AddRotateAround(trans, tempSwipe.x);
			}
		}
	}
	
	public void AddRotateAround(Transform trans, float value)
    {
		trans.RotateAround(trans.position, trans.up, value);
	}
	
	private void _AddRotate(Transform trans, Vector3 value)
    {
		trans.eulerAngles = trans.eulerAngles + value;
	}

	void OnRotate(BaseEventData baseEventData)
	{
		m_bRotateSwipe = true;
	}

	void OffRotate(BaseEventData baseEventData)
	{
		m_bRotateSwipe = false;
	}
}
