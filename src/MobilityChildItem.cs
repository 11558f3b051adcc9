/*
 * A MonoBehaviour whose constructor and Init method have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using MiniJSON;

public class MobilityChildItem : MonoBehaviour
{
    public MobilityChildItem()
    {
    }

    public void Init(int mobilityID)
    {
    }
}
