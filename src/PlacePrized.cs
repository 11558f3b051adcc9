/*
 * Calls PrizedManager.getPlacePrized whenever a collider tagged Parts enters this trigger.
 */
using UnityEngine;

public class PlacePrized : MonoBehaviour {

	void OnTriggerEnter(Collider parts)
	{
		if(parts.tag == "Parts")
		{
			SingletonMonoBehaviour<PrizedManager>.Instance.getPlacePrized();
			return;
		}
	}
}
