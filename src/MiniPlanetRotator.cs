/*
 * Resets MiniPlanet's rotation whenever enabled; then, while Active, turns it 0.1 degrees about x
 * and y each frame.
 */
using UnityEngine;

public class MiniPlanetRotator : MonoBehaviour
{
    public GameObject MiniPlanet;
    public bool Active = false;

    private Vector3 RotateSpeed = new Vector3(1, 1, 0);

    void OnEnable()
    {
        // 全パターンの状態を初期に戻す
        MiniPlanet.transform.localEulerAngles = Vector3.zero;
    }

    void Update ()
	{
        _Rotate();
    }

    private void _Rotate()
    {
        if( Active )
        {
            MiniPlanet.transform.Rotate(RotateSpeed * 0.1f);
        }
    }
}
