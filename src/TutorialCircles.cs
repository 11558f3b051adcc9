/*
 * Spins three circle objects around Z every frame, alternating direction. Each turns by ten times
 * its CircleSpeed entry per frame. Rotations saved in UIManager are restored first when they
 * exist.
 */
using UnityEngine;


public class TutorialCircles : MonoBehaviour 
{
	public GameObject[] CircleObjs;
	
	public float[] CircleSpeed;


	void Start()
    {
        if(SingletonMonoBehaviour<UIManager>.Instance.IsCirclesSave)
        {
		    CircleObjs[0].transform.rotation = SingletonMonoBehaviour<UIManager>.Instance.RotCircles[0];
		    CircleObjs[1].transform.rotation = SingletonMonoBehaviour<UIManager>.Instance.RotCircles[1];
		    CircleObjs[2].transform.rotation = SingletonMonoBehaviour<UIManager>.Instance.RotCircles[2];
        }
    }

    void Update()
    {
        _RotateCircles();
    }
    
    void _RotateCircles()
    {
        // Rotation is applied per frame and is not scaled by deltaTime; for example, a CircleSpeed
        // of 0.5 turns the circle 5 degrees each frame.
        CircleObjs[0].transform.Rotate(new Vector3(0f,0f,-CircleSpeed[0] * 10f));
        CircleObjs[1].transform.Rotate(new Vector3(0f,0f,CircleSpeed[1] * 10f));
        CircleObjs[2].transform.Rotate(new Vector3(0f,0f,-CircleSpeed[2] * 10f));
    }
}
