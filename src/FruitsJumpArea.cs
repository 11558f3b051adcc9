/*
 * Trigger for the jump zone. Only the player's core object starts the jump, and only once, because
 * m_bMobilmoCol is set before JumpAreaEnter runs and stays set until FruitsSlider.Reset clears it.
 */
using UnityEngine;


//飛距離を測定する範囲
public class FruitsJumpArea : MonoBehaviour
{

	void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.GetComponentInParent<Mobilmo>() != null)
        {
            if (!SingletonMonoBehaviour<MiniGameManager>.Instance.GetComponent<FruitsSlider>().m_bMobilmoCol)
            {
                if (other.gameObject == SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_CoreObj)
                {
                    SingletonMonoBehaviour<MiniGameManager>.Instance.GetComponent<FruitsSlider>().m_bMobilmoCol = true;
                    SingletonMonoBehaviour<MiniGameManager>.Instance.GetComponent<FruitsSlider>().JumpAreaEnter();
                }
               
            }
        }
	}
}
