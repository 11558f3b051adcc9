/*
 * Adjusts the attached Rigidbody's drag by surface: 5 inside a trigger named Water, 3 while
 * colliding with an object named Desert, and back to 1 when either is left.
 */
using UnityEngine;

public class MobPhysics : MonoBehaviour {
	void Update () 
    {
	}
    
    void OnTriggerEnter(Collider c)
    {
        // Matches by exact object name.
        if (c.gameObject.name == "Water")
        {
            GetComponent<Rigidbody>().drag = 5;
        }
    }

    void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.name == "Desert")
        {
            GetComponent<Rigidbody>().drag = 3;
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.name == "Water")
        {
            GetComponent<Rigidbody>().drag = 1;
        }
    }

    void OnCollisionExit(Collision c)
    {
        if (c.gameObject.name == "Desert")
        {
            GetComponent<Rigidbody>().drag = 1;
        }
    }
}
