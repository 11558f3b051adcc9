/*
 * Each physics step, turns this object by rotateVal degrees about each selected local axis, and
 * with hands set swings it back and forth around local z.
 */
using UnityEngine;

public class FakeMobRotation : MonoBehaviour {

    [SerializeField]
    private bool x;
    [SerializeField]
    private bool y;
    [SerializeField]
    private bool z;
    [SerializeField]
    private float rotateVal;
    
    /*後ろ手の関節を表了*/
    [SerializeField]
    private bool hands;
    /// <summary>
    /// Direction of the hands swing: true turns z backwards, false turns it forwards.
    /// </summary>
    private bool movechange = false;

	void FixedUpdate () {
        if(x)
        {
            this.gameObject.transform.Rotate(new Vector3(1, 0, 0), rotateVal);
        }
        if (y)
        {
            this.gameObject.transform.Rotate(new Vector3(0, 1, 0),rotateVal);
        }
        if (z)
        {
            this.gameObject.transform.Rotate(new Vector3(0, 0, 1), rotateVal);
        }
        if (hands)
        {
            // The swing reverses inside a band: after local z passes 290 it turns by minus
            // rotateVal until z falls below 225. For example, with rotateVal 2, z climbs past 290,
            // then falls back below 225 and climbs again.
            if(this.gameObject.transform.localEulerAngles.z > 290)
            {
                movechange = true;
            }
            if (this.gameObject.transform.localEulerAngles.z < 225)
            { 
                movechange = false;
            }
            if (movechange)
            {
                this.gameObject.transform.Rotate(new Vector3(0, 0, 1), -rotateVal);
            }
            else
            {
                this.gameObject.transform.Rotate(new Vector3(0, 0, 1), rotateVal);
            }
        }
    }
}
