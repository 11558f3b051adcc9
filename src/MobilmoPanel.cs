/*
 * Holds Inspector references to the core-select and parts-connect panels and the complete buttons.
 */
using UnityEngine;
using DG.Tweening;

public class MobilmoPanel : MonoBehaviour {
	public GameObject CoreSelect;
	public GameObject PartsConect;

	public GameObject[] CompleteButton;
}
