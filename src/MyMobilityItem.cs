/*
 * Fills one list item's text fields with a mobility's id, name and description, and keeps the id
 * in a public field.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyMobilityItem : MonoBehaviour
{

    [SerializeField]
    private Text _mobilityDetailNameText;

    [SerializeField]
    private Text _mobilityDescriptionText;

    [SerializeField]
    private Text _mobilityidText;

    public int myPageMobilityId;
    /// <summary>
    /// SetData leaves this unchanged; it keeps whatever value was assigned elsewhere or in the
    /// inspector.
    /// </summary>
    public int myPageFloorNo;

    public void SetData(int mobilityId, string mobilityName, string mobilityDes)
    {
        myPageMobilityId = mobilityId;
        _mobilityidText.text = mobilityId.ToString();
        _mobilityDetailNameText.text = mobilityName;
        _mobilityDescriptionText.text = mobilityDes;
    }
}
