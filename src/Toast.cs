/*
 * Shows a short message box by activating this object, with the text in its first child, and hides
 * it by deactivating the object. Success and failure messages are displayed the same way. Two
 * coroutines hide it after a fixed delay. One of them then closes the contact panel. _TimeCount
 * measures time shown against ShowSecond, and hiding resets that count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class Toast : MonoBehaviour
{
    public float ShowSecond;
    public string Message;
    private float m_fTimeElapsed;


    public void ShowSuccess(string mes)
    {
        Message = string.Empty;
        Message = mes;
        // The first child must carry a Text component, or GetComponent returns null and this line
        // throws.
        transform.GetChild(0).GetComponent<Text>().text = Message;
        _Show();
    }

    public void ShowFaile(string mes)
    {
        Message = string.Empty;
        Message = mes;
        transform.GetChild(0).GetComponent<Text>().text = Message;
        _Show();
    }

    public void Hide()
    {
        _Hide();
    }

    void Start()
    {
    }

    void Update()
    {

    }
    /// <summary>
    ///1.5초 대기후  1페이지로 
    /// </summary>
    public IEnumerator waitReturnOther()
    {
        // Scaled time, so a paused timeScale stretches the wait. The caller must start this on an
        // active object.
        yield return new WaitForSeconds(1.5f);
        _Hide();

        SingletonMonoBehaviour<ApiContactManager>.Instance.m_contactPanel.OnCloseToOtherReturn();
    }

    public IEnumerator waitHideMessage()
    {
        yield return new WaitForSeconds(1.0f);
        _Hide();
    }

    void _CreateText(Text text, string content)
    {
        text.text = content;
    }

    bool _TimeCount()
    {
        m_fTimeElapsed += Time.deltaTime;

        // Strictly greater: with ShowSecond 2, it turns true on the first frame after the total
        // passes 2.
        if (m_fTimeElapsed > ShowSecond)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void _Show()
    {
        gameObject.SetActive(true);
    }

    void _Hide()
    {
        // Reset on hide so the next showing counts from zero.
        m_fTimeElapsed = 0.0f;
        gameObject.SetActive(false);
    }
}
