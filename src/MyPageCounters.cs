/*
 * Serializable holder for the texts showing heart, medal and reaction counts.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MyPageCounters
{
    public Text Heart;
    public Text Medal;
    public Text[] Reactions;
}
