/*
 * Tracks the current and previous scene type, refreshing the UI manager on each change, and shows
 * the frame rate in a text element twice a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneManager : SingletonMonoBehaviour<SceneManager>
{
    public eSCENETYPE m_SceneType;
    public Text fpsText;
    float fps;

    eSCENETYPE previousSceneType;
    /// <summary>
    /// With current A and previous B, SceneChange(NONE) makes current B and previous A, so repeated
    /// NONE calls toggle between the two.
    /// </summary>
    public void SceneChange(eSCENETYPE sceneType)
    {
        if(sceneType == eSCENETYPE.NONE)
        {
            sceneType = previousSceneType;
        }

        previousSceneType = m_SceneType;
        m_SceneType = sceneType;
        SingletonMonoBehaviour<UIManager>.Instance.UpdateSceneUI();
    }

    public eSCENETYPE PreviousTo()
    {
        return eSCENETYPE.NONE;
    }
    
	void Start ()
    {
        StartCoroutine(_FPSCheck());

    }
	
	// Update is called once per frame
	void Update ()
    {
        fps = 1.0f / Time.deltaTime;
    }

    IEnumerator _FPSCheck()
    {
        while (true)
        {
            // Shows only the latest frame's rate, not an average.
            fpsText.text = "FPS:" + fps;
            yield return new WaitForSeconds(0.5f);
        }
    }
}
