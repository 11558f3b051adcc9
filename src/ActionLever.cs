/*
 * Stores press thresholds that each Lever reads from its grandparent.
 */
using UnityEngine;

public class ActionLever : MonoBehaviour
{
	public float LeverUp;
	public float LeverDown;
	public Transform Levers;
}
