/*
 * Builds one clickable icon button per action that ActionManager reports and handles a pick. When
 * a button is clicked, its key goes to CreateManager, ActionManager resets the pose and its
 * buttons, and the main button's label and the motion module's action id are set. The panel then
 * switches from the action title to the pose title, and the list is hidden and its buttons are
 * destroyed. CreateActionItems caches the Text inside ActionButton, so it must run before Reset or
 * a click handler writes to that label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActionButtons : MonoBehaviour
{
    public GameObject ActionIconButtonPrefab;         // Prefab 

    public GameObject ActionButton;                   // パネルのアクション表示Panel
    public GameObject ActionTitle;                    // アクションTitle 
    public GameObject PoseTitle;                      // ポーズTitle
    public GameObject ActionListPanel;                // パネルのアクションリストPanel
    private Text ActionButtonName;                    // アクションボタン名前

    /// <summary>
    /// Holds the buttons spawned by CreateActionItems so they can be destroyed together and the
    /// list emptied afterwards.
    /// </summary>
    public List<GameObject> Buttons = new List<GameObject>();

    public void Reset()
    {
        ActionButtonName.text = "+";
        PoseTitle.SetActive(false);
        ActionTitle.SetActive(true);
        ActionListPanel.SetActive(false);
        DestroyAllActionNameButtons();
    }

    public void DestroyAllActionNameButtons()
    {
        foreach (GameObject button in Buttons)
        {
            Destroy(button);
        }

        Buttons.Clear();
    }

    public void CreateActionItems()
    {
        ActionButtonName = ActionButton.GetComponentInChildren<Text>();
        // The loop bound is ActionManager's ActionIconNum; a count of zero spawns nothing.
        for (int i = 0; i < SingletonMonoBehaviour<ActionManager>.Instance.ActionIconNum; i++)
        {
            GameObject item = Instantiate(ActionIconButtonPrefab, Vector3.zero, Quaternion.identity);
            item.transform.SetParent(transform, false);

            EventTrigger eventTrigger = item.GetComponent<EventTrigger>();

            // The index is copied into a local so each click listener keeps its own value. The
            // shared loop variable would already equal ActionIconNum by the time any click fires.
            int sIndex = i;
            string sKey = SingletonMonoBehaviour<ActionManager>.Instance.GetIconValue(sIndex);

            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener((BaseEventData) =>
            {
                _OnActionName(sIndex, sKey);
            });
            eventTrigger.triggers.Add(entry);

            // The label is the first child's Text, and its character count decides the icon shape
            // through ActionIconList.SwitchIcon.
            Text messShow = item.transform.GetChild(0).GetComponent<Text>();
            messShow.text = sKey;
            ActionIconList icon = item.GetComponent<ActionIconList>();
            icon.SwitchIcon(messShow.text.Length);
            Buttons.Add(item);
        }
    }

    private void _OnActionName(int index,string key)
    {
        SingletonMonoBehaviour<CreateManager>.Instance.SetActionIcon(key);
        SingletonMonoBehaviour<ActionManager>.Instance.OnDefaultPose();
        SingletonMonoBehaviour<ActionManager>.Instance.SetActionButtons();
        _SetActionName(index);
        _SwitchLead();
        _DisableActionList();

        DestroyAllActionNameButtons();
    }

    /// <summary> ボタンに今のアクション名を適用する </summary>
    private void _SetActionName(int index)
    {
        ActionButtonName.text = SingletonMonoBehaviour<ActionManager>.Instance.GetIconValue(index);
        // The key at the same index is parsed as an integer and lowered by one, so a key of "3"
        // stores action id 2. A non-numeric key makes int.Parse throw after the label has already
        // changed.
        SingletonMonoBehaviour<ApiModuleMotionManager>.Instance.moduleActionId = int.Parse(SingletonMonoBehaviour<ActionManager>.Instance.GetIconKey(index)) - 1;
    }

    private void _SwitchLead()
    {
        PoseTitle.SetActive(true);
        ActionTitle.SetActive(false);
    }

    private void _DisableActionList()
    {
        ActionListPanel.SetActive(false);
    }
}
