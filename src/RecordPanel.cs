/*
 * Wires the back button to set RecordingManager's NPCMobGet flag on every click.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordPanel : MonoBehaviour
{
    public Button BackButton;

    void Start()
    {
        BackButton.onClick.AddListener(() =>
        {
            SingletonMonoBehaviour<RecordingManager>.Instance.NPCMobGet = true;
        });
    }
}
