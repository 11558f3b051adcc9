/*
 * Caches CreateManager's core object from the same GameObject at Start.
 */
using UnityEngine;

public class PartsSelector : MonoBehaviour
{
	GameObject m_coreParts;

	public GameObject SelectParts;

	void Start()
	{
		m_coreParts = GetComponent<CreateManager>().m_Core;
	}

	void Update(){

	}
}
