/*
 * Marks the rock as dropping in Awake. On a collision while a Rigidbody is attached, the rock
 * becomes visible, gets drag 5 and rockDrop turns false.
 */
using UnityEngine;


public class RockGravity : MonoBehaviour
{

	private GameObject m_gPlanet;

	public bool rockDrop = false;

	private float m_fAccelerationScale = 10000f;

	void Awake ()
	{
		rockDrop = true;
	}
	

	private bool GetRockDrop()
	{
		return rockDrop;
	}

	void OnCollisionEnter(Collision collision)
	{
        if(this.GetComponent<Rigidbody>() != null)
        {
            this.GetComponent<MeshRenderer>().enabled = true;
            this.GetComponent<Rigidbody>().drag = 5f;
            rockDrop = false;
        }
	}
}
