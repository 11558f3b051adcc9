using UnityEngine;

/// <summary>
/// Places a 2x2 grid of half-scale water objects 0.5 apart at height 2.5.
/// </summary>
public class PoolCreator : MonoBehaviour {
	public GameObject Water_TKM;
	// Use this for initialization
	void Start () {
		for(int i=0;i<2;i++){
			for(int j=0;j<2;j++){
				GameObject child=Instantiate(Water_TKM);
				child.transform.SetParent(gameObject.transform);
				child.transform.localScale=new Vector3(0.5f,0.5f,0.5f);
				child.transform.localPosition=new Vector3(i*0.5f,2.5f,0.5f*j);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
