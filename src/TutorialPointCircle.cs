/*
 * Turns the circle image one degree per frame, starting again from zero rotation whenever the
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class TutorialPointCircle : MonoBehaviour 
{
	public Image Circle;

    
    void OnEnable()
    {
        Circle.transform.localEulerAngles = Vector3.zero;
    }

	void Update()
    {
        Circle.transform.Rotate(new Vector3(0f,0f,1f));
    }
}
