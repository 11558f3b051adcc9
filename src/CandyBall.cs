/*
 * Keeps a pointer (the ball's first child) over a ball; it is shown only for mini-game balls. Each
 * frame it stands 2 units out from the planet centre above the ball while its own child spins.
 * Touching any Mobilmo hides it, and hits from the planet layer are ignored.
 */
using UnityEngine;

public class CandyBall : MonoBehaviour 
{
    // Inspector
    public bool m_bIsMiniGameObj = false;

    //アイテム指さしオブジェクト
	GameObject CheckFlag;

	// Use this for initialization
	void Start ()
    {
		CheckFlag = transform.GetChild (0).gameObject;

        // Start runs after Instantiate returns, so a flag set right after spawning still shows the
        // pointer.
        if(m_bIsMiniGameObj)
        {
            CheckFlag.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (CheckFlag.activeSelf)
        {
            //indexの向いている方向
            CheckFlag.transform.up = transform.position - SingletonMonoBehaviour<WorldManager>.Instance.m_Planet.position;
            CheckFlag.transform.position = transform.position + CheckFlag.transform.up * 2;

            //indexの回転
            CheckFlag.transform.GetChild(0).localEulerAngles += Vector3.up * 2;
        }
	}

	//当たった衝突判定を出す
	void OnCollisionEnter(Collision col)
	{
        if (col.gameObject.layer == LayerMask.NameToLayer("Planet"))
        {
            return;
        }

		if (col.gameObject.GetComponentInParent<Mobilmo> () != null)
		{
			transform.GetChild (0).gameObject.SetActive (false);
		}
	}
}
