/*
 * Holds five Transform slots for the positions around the current one on my page.
 */
using UnityEngine;

public class MyPageCreationLocation : MonoBehaviour
{
    public Transform prevPrevTrans;
    public Transform prevTrans;
    public Transform nowTrans;
    public Transform nextTrans;
    public Transform nextNextTrans;
}
