/*
 * Gives the player's Mobilmo a single push toward SliderTarget while it stays in contact with this
 * object, and passes the contact point to FruitsSlider on the MiniGameManager. A flag allows one
 * push per contact until the player's Mobilmo leaves.
 */
using UnityEngine;

public class IceSliderSlip : MonoBehaviour
{

    private bool PlayerMoblimoCol = false;

    public Transform SliderTarget;

    void OnCollisionStay(Collision other)
    {
        if (other.gameObject.GetComponentInParent<Mobilmo>() && !PlayerMoblimoCol)
        {
            if (other.gameObject.GetComponentInParent<Mobilmo>() == SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo)
            {
                PlayerMoblimoCol = true;
                // JumpPos gets the touching collider's transform position, which can be a part
                // rather than the Mobilmo root.
                SingletonMonoBehaviour<MiniGameManager>.Instance.GetComponent<FruitsSlider>().JumpPos = other.transform.position;
                Vector3 JumpDirection = (SliderTarget.position - other.transform.position).normalized;
                // Acceleration mode ignores mass, so every Mobilmo gets the same 1000-unit push
                // for this one step.
                other.gameObject.GetComponentInParent<Mobilmo>().GetComponent<Rigidbody>().AddForce(JumpDirection * 1000, ForceMode.Acceleration);
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        // Only the player's Mobilmo clears the flag; other Mobilmos leaving do not rearm the push.
        if (other.gameObject.GetComponentInParent<Mobilmo>())
        {
            if (other.gameObject.GetComponentInParent<Mobilmo>() == SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo)
            {
                PlayerMoblimoCol = false;
            }
        }
    }
}
