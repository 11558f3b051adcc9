/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class UIPanel : MonoBehaviour 
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
