/*
 * One contact-form input. Selected and Deselected switch the IsSelected flag, bold or normal text,
 * and the Pressed highlight object together, while OnDeleteTextContent empties the input.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContactField : MonoBehaviour
{
	public InputField InputField;
	public GameObject Pressed;
	public bool IsSelected;

	void Start()
	{
		IsSelected = false;
	}

	public void OnDeleteTextContent() {
		InputField.text = string.Empty;
	}

	public void Selected() {
		IsSelected = true;
		InputField.textComponent.fontStyle = FontStyle.Bold;
		Pressed.SetActive(true);
	}

	public void Deselected() {
		IsSelected = false;
		InputField.textComponent.fontStyle = FontStyle.Normal;
		Pressed.SetActive(false);
	}


}
