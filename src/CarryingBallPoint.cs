/*
 * Goal trigger: anything entering scores one ball on the MiniGameManager's CarryingBall and is
 * then destroyed.
 */
using UnityEngine;

public class CarryingBallPoint : MonoBehaviour
{
    //ボールの通過判定
    void OnTriggerEnter(Collider candy)
    {
        SingletonMonoBehaviour<MiniGameManager>.Instance.gameObject.GetComponent<CarryingBall>().CandeyShoot();
        Destroy(candy.gameObject);
        Debug.Log("Shooooooooot!!!");
    }

}
