/*
 * While a collider with a Rigidbody that belongs to a Mobilmo stays in this trigger, the Mobilmo
 * root's Rigidbody drag is set to Tension on every physics step.
 */
using UnityEngine;

public class SurfaceTension : MonoBehaviour {

    public float Tension = 10;
    private float defaultTension = 1f;
    private bool off;

	void OnTriggerStay(Collider colObj)
    {
        if (colObj.transform.GetComponent<Rigidbody>() && colObj.GetComponentInParent<Mobilmo>() != null)
        {
            colObj.GetComponentInParent<Mobilmo>().transform.GetComponent<Rigidbody>().drag = Tension;
        }
    }
}
