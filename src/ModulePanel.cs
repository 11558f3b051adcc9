/*
 * Holds two GameObject references set in the inspector and has no behaviour.
 */
using UnityEngine;

public class ModulePanel : MonoBehaviour
{
	public GameObject ModuleSelect;
	public GameObject PartsConect;
}
