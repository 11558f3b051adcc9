using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The news list and a notice's detail, the Other menu with its info pages (privacy, licences, terms,
// about) and the contact form with its toast; and the dialog that UIManager.ShowDialog shows.
public static partial class GameStart
{
	static void BuildOther()
	{
		BuildDialog();

		var news = Panel<NewsPanel>("News", eSCENETYPE.NEWS);
		news.scroller = Child(news.gameObject, "Scroller").AddComponent<EnhancedScroller>();
		var cell = Child(news.gameObject, "NewsItem");
		cell.SetActive(false);
		var item = cell.AddComponent<NewsItem>();
		Player.SetField(item, "dateText", UIText(cell, "Date"));
		Player.SetField(item, "contentText", UIText(cell, "Title"));
		news.cellViewPrefab = item;

		// ApiNoticeManager also writes the detail's title, date and text into its own Text fields.
		var detail = Panel<NewsDetailPanel>("NewsDetail", eSCENETYPE.NEWSDETAIL);
		var notices = Find<ApiNoticeManager>();
		Player.SetField(detail, "titleText", notices.Title = UIText(detail.gameObject, "Title"));
		Player.SetField(detail, "dateText", notices.CreatedAt = UIText(detail.gameObject, "Date"));
		Player.SetField(detail, "contentText", notices.Notice = UIText(detail.gameObject, "Text"));

		var other = Panel("Other", eSCENETYPE.OTHER).AddComponent<OtherPanel>();
		UIButton(other.gameObject, "Tutorial", other.OnMoveToTutorial);
		UIButton(other.gameObject, "Privacy", other.OnMoveToPrivacy);
		UIButton(other.gameObject, "Licenses", other.OnMoveToLicenses);
		UIButton(other.gameObject, "Terms", other.OnMoveToRegistion);
		UIButton(other.gameObject, "Contact", other.OnMoveToContact);
		UIButton(other.gameObject, "About", other.OnMoveToAbout);
		UIButton(other.gameObject, "Close", other.OnCloseToMyPageReturn);

		// The info pages: a label and a text that slide up at the first touch, a close button.
		var privacy = Panel("Privacy", eSCENETYPE.PRIVACY).AddComponent<PrivacyPanel>();
		InfoPage(privacy.gameObject, "Privacy Policy", out privacy.Label, out privacy.ScrollTextPanel, privacy.OnExpandFrameArea, privacy.OnCloseToOtherReturn);

		var licenses = Panel("Licenses", eSCENETYPE.LICENCES).AddComponent<LicensesPanel>();
		InfoPage(licenses.gameObject, "Licences", out licenses.Label, out licenses.ScrollTextPanel, licenses.OnExpandFrameArea, licenses.OnCloseToOtherReturn);

		var terms = Panel("Terms", eSCENETYPE.REGISTION).AddComponent<RegulationPanel>();
		InfoPage(terms.gameObject, "Terms of Use", out terms.Label, out terms.ScrollTextPanel, terms.OnExpandFrameArea, terms.OnCloseToOtherReturn);

		// About: the version label; its close button goes back (scene NONE).
		var about = Panel("About", eSCENETYPE.ABOUT);
		UIText(about, "Version").gameObject.AddComponent<VersionNotation>();
		UIButton(about, "Close", null).gameObject.AddComponent<ButtonOnClickChangeScene>();

		// Contact: e-mail, user name and text fields (a touched field is highlighted and the form
		// slides up), the send and close buttons, and the toast that tells the result.
		var contactPage = Panel("Contact", eSCENETYPE.CONTACT);
		var contact = contactPage.AddComponent<ContactPanel>();
		contact.Label = UIText(contactPage, "Label").rectTransform;
		contact.ScrollPanel = Child(contactPage, "ScrollPanel").GetComponent<RectTransform>();
		var form = Child(contact.ScrollPanel.gameObject, "Dialog");
		contact.Dialog = form.GetComponent<RectTransform>();
		var contactDialog = form.AddComponent<ContactDialog>();
		string[] fields = { "Mail", "Name", "Text" };
		contactDialog.Fields = new ContactField[fields.Length];
		for (int i = 0; i < fields.Length; i++)
		{
			int index = i;
			var field = Child(form, fields[i]).AddComponent<ContactField>();
			field.InputField = UIInputField(field.gameObject, "InputField");
			field.Pressed = UIImage(field.gameObject, "Pressed").gameObject;
			field.Pressed.SetActive(false);
			UIButton(field.gameObject, "Delete", field.OnDeleteTextContent);
			Hook(field.InputField.gameObject, () => { contactDialog.OnSelectField(index); contact.OnExpandFrameArea(); }, EventTriggerType.Select);
			contactDialog.Fields[i] = field;
		}
		contactDialog.userNameText = contactDialog.Fields[1].InputField.textComponent;
		UIButton(form, "Send", contactDialog.OnSend);
		UIButton(contactPage, "Close", contact.OnCloseToOtherReturn);

		var toast = Child(contactPage, "Toast").AddComponent<Toast>();
		UIText(toast.gameObject, "Text");
		toast.gameObject.SetActive(false);
		var contacts = Find<ApiContactManager>();
		contacts.SendToToast = contactDialog.SendToToast = toast;
		contacts.m_contactPanel = contact;
	}

	// An info page's label with its name and its text (the maker's own, a blank placeholder here),
	// which slide up at the first touch, and its close button.
	static void InfoPage(GameObject page, string name, out RectTransform label, out RectTransform text, UnityEngine.Events.UnityAction expand, UnityEngine.Events.UnityAction close)
	{
		label = UIText(page, "Label", name).rectTransform;
		text = UIText(page, "ScrollText").rectTransform;
		Hook(text.gameObject, expand);
		UIButton(page, "Close", close);
	}

	// The dialog over every screen: its dimmed and blurred background, title, text and buttons.
	static void BuildDialog()
	{
		var go = Child(UIRoot, "Dialog");
		go.SetActive(false);
		var dialog = go.AddComponent<Dialog>();
		dialog.FadeTime = 0.3f;
		dialog.Background = UIImage(go, "Background");
		dialog.BackgroundBlur = UIImage(go, "BackgroundBlur");
		dialog.Material = new Material(Shader.Find("UI/Default"));
		dialog.Panel = Child(go, "Panel");
		dialog.TitleText = UIText(dialog.Panel, "Title");
		dialog.InfoText = UIText(dialog.Panel, "Info");
		dialog.OkButton = UIButton(dialog.Panel, "Ok", dialog.OnOkButton);
		dialog.NgButton = UIButton(dialog.Panel, "Ng", dialog.OnNgButton);
		dialog.BackButton = UIButton(dialog.Panel, "Back", dialog.OnBackButton);
		UIRoot.GetComponent<UIManager>().dialog = dialog;
	}
}
