/*
 * Checkpoint that TimeAttack polls. Start tilts it 90 degrees about z, and Update spins it 3
 * degrees per frame while play is on and a player mobilmo exists. It sets bIsCheckPass when a
 * "Parts" collider belonging to the player's mobilmo enters.
 */
using UnityEngine;

public class TimeAttackPoint : MonoBehaviour
{

    public bool bIsCheckPass;

    // Use this for initialization
    void Start ()
    {
        transform.Rotate(new Vector3(0, 0, 90));
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (SingletonMonoBehaviour<MiniGameManager>.Instance.m_bIsGamePlay)
        {
            if ( SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj != null )
            {
                transform.Rotate(new Vector3(0, 3, 0));
            }
        }
        

    }

    //mobilmoがポイントに入ったらクリア判定
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Parts" && !bIsCheckPass)
        {
            if (other.GetComponentInParent<Mobilmo>() == SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.playerMobilmo)
            {
                // Nothing here clears the flag again; TimeAttack.Reset destroys the object
                // instead.
                bIsCheckPass = true;
            }
            
        }
    }
}
