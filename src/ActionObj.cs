/*
 * Serializable holders group the UI pieces of an action item's list view and set view. ActionObj
 * reports which view is showing.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Contents
{
    public GameObject List;
    public GameObject Set;
}

[System.Serializable]
public class ActionListContetns
{
    public RawImage Background;
    public RawImage Image; 
    public Text Text;
}

[System.Serializable]
public class ActionSetContetns
{
    public RawImage Background;
    public RawImage Image; 
    public Text Text;
    public Button DeleteButton;
}

public class ActionObj : MonoBehaviour
{
    public Contents Contents;
    public ActionListContetns ActionListContetns;
    public ActionSetContetns ActionSetContetns;
    public GameObject Module;

    public bool IsActionInList()
    {
        // Uses activeSelf, so the item counts as in the list even when a parent of List is
        // inactive.
        return Contents.List.activeSelf;
    }
}
