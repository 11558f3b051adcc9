/*
 * Contact form dialog. It shows the current user name and clears the first and third input fields
 * each time it is enabled. It highlights one field at a time and sends fields 0 and 2, plus the
 * user name, through ApiContactManager.
 */
using UnityEngine;

public class ContactDialog : MonoBehaviour
{
	public ContactField[] Fields;
	public Toast SendToToast;
	public UnityEngine.UI.Text userNameText;

	void OnEnable() {
		userNameText.text = SingletonMonoBehaviour<ApiUserManager>.Instance.userName;
		Fields[0].InputField.text = string.Empty;
		Fields[2].InputField.text = string.Empty;
	}

	/// <summary>
	/// Every field is deselected before the chosen one is selected, so exactly one is highlighted;
	/// index must lie within Fields.
	/// </summary>
	public void OnSelectField(int index) {
		for (int i = 0; i < Fields.Length; i++)
		{
			Fields[i].Deselected();
		}
		Fields[index].Selected();
	}

	public void OnSend() {

		if (Fields [0].InputField.text == string.Empty || Fields [2].InputField.text == string.Empty) {
			SingletonMonoBehaviour<UIManager>.Instance.ShowDialog (Localization.LocalizeKey.D000_Create_Caption_Attention, Localization.LocalizeKey.D000_Contact_All_Item, () => {}, DIALOG_BACKGROUND_COLOR.WHITE, true, false);
			SingletonMonoBehaviour<ApiContactManager>.Instance.isSended = false;
			return;
		} 
		// isSended blocks repeat sends until it is reset, which happens on empty input here and in
		// OtherPanel.OnMoveToContact.
		if(SingletonMonoBehaviour<ApiContactManager>.Instance.isSended){
			return;
		}

		SingletonMonoBehaviour<ApiContactManager>.Instance.isSended = true;
		SingletonMonoBehaviour<ApiContactManager>.Instance.SendContactRequest(Fields[0].InputField.text,SingletonMonoBehaviour<ApiUserManager>.Instance.userName,Fields[2].InputField.text);
	}
}
