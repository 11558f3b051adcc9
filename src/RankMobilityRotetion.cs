using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spins a ranked vehicle slowly, except in AI mode.
/// </summary>
public class RankMobilityRotetion : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        gameObject.transform.localEulerAngles = Vector3.zero;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!SingletonMonoBehaviour<AIMode>.Instance.AIFlagMode)
        {
            // 0.5 degrees per frame, so the speed depends on frame rate.
            gameObject.transform.Rotate(new Vector3(0.0f, 0.5f, 0.0f));
        }
    }
}
