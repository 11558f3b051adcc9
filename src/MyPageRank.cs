/*
 * Pairs the rank gauge image with its point text for the menu bar.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MyPageRank
{
    public Image Guage;
    public Text Point;
}
