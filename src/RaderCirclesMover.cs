/*
 * Spins three circles about Z each frame by CircleSpeed times ten degrees, the middle circle in
 * reverse.
 */
using UnityEngine;

public class RaderCirclesMover : MonoBehaviour
{
    public GameObject[] CircleObjs;
    public float[] CircleSpeed;

    void Update()
    {
        // The step is per frame, not scaled by Time.deltaTime, so the speed follows the frame
        // rate. Both arrays need at least three entries.
        CircleObjs[0].transform.Rotate(new Vector3(0, 0, CircleSpeed[0] * 10f));
        CircleObjs[1].transform.Rotate(new Vector3(0, 0, -CircleSpeed[1] * 10f));
        CircleObjs[2].transform.Rotate(new Vector3(0, 0, CircleSpeed[2] * 10f));
    }
}
