/*
 * Builds the sign-up scene's objects and wires their components to one another and to the shared
 * ApiUserManager. BuildRegis creates the name entry first, then the count screen and the success
 * screens, both hidden at the start, and last the My Page profile texts. Circles and InputItem are
 * helpers that build the ring objects and the fading panels for those screens. One BackgroundFader
 * is shared by the name entry and the success animation.
 */
using UnityEngine;
using UnityEngine.UI;

// The sign-up screen (REGIS): the name entry (lines, the panel's four items, the input field with its
// marker, the register button), the "system input" count with its rings, the success screen; and the
// profile texts that the login fills.
public static partial class GameStart
{
	static void BuildRegis()
	{
		var regis = Panel("Regis", eSCENETYPE.REGIS);
		// This one fader is also handed to the creator and to the success animator below, so both
		// screens drive the same background.
		var background = UIImage(regis, "Background").gameObject.AddComponent<BackgroundFader>();

		var creator = Child(Child(regis, "NameCreate"), "UserNameCreator").AddComponent<UserNameCreator>();
		creator.Background = background.gameObject;
		creator.CanvasTrans = UIRoot.GetComponent<RectTransform>();
		creator.LineObjs = new GameObject[4];
		for (int i = 0; i < creator.LineObjs.Length; i++)
		{
			creator.LineObjs[i] = Child(creator.gameObject, "Line" + i);
			creator.LineObjs[i].SetActive(false);
		}
		creator.PermitText = UIText(creator.gameObject, "PermitText");
		// Alpha 0 hides the permit text at the start while keeping its white colour.
		creator.PermitText.color = new Color(1f, 1f, 1f, 0f);
		creator.PermitTime = 1f;
		creator.ExplainText = UIText(creator.gameObject, "ExplainText", "Please use 20 characters or fewer.");

		var namePanel = Child(creator.gameObject, "NamePanel").AddComponent<NamePanel>();
		creator.NamePanel = namePanel.gameObject;
		creator.PanelTrans = namePanel.GetComponent<RectTransform>();
		creator.PanelTrans.sizeDelta = new Vector2(800f, 600f);
		string[] items = { "YourName", "Input", "Form", "Buttons" };
		namePanel.Items = new NamePanelItem[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			var item = Child(namePanel.gameObject, items[i]);
			// All four items start at alpha 0 through their CanvasGroup, so the panel is invisible
			// until something fades them in.
			item.AddComponent<CanvasGroup>().alpha = 0f;
			namePanel.Items[i] = item.AddComponent<NamePanelItem>();
		}

		// The input field is the panel's Input item; its first child is the marker that bobs above it.
		namePanel.Input = namePanel.Items[1].gameObject;
		Child(namePanel.Input, "InputMark").AddComponent<RawImage>().gameObject.AddComponent<InputMarkAnimator>();
		creator.InputField = namePanel.Input.AddComponent<InputField>();
		// The lambda ignores the new text and asks the creator to re-check whatever the field now
		// holds.
		creator.InputField.onValueChanged.AddListener(text => creator.OnUserNameCheck());

		namePanel.Buttons = namePanel.Items[3].gameObject;
		var buttons = namePanel.Buttons.AddComponent<RegisterButtonCrossFader>();
		buttons.NonActive = UIImage(namePanel.Buttons, "NonActive");
		buttons.Register = UIImage(namePanel.Buttons, "Register");
		// The Register image starts transparent, so only NonActive shows at first.
		buttons.Register.color = new Color(1f, 1f, 1f, 0f);
		var register = namePanel.Buttons.AddComponent<NameRegister>();
		register.APIActive = true;
		// The crossfader keeps the event that Hook returns, and a touch on the Register image
		// calls OnUserNameRegister.
		buttons.RegiterButtonEvent = Hook(buttons.Register.gameObject, register.OnUserNameRegister);

		var users = Find<ApiUserManager>();
		// ApiUserManager reads the typed name from this same field.
		users.userNameInputField = creator.InputField;
		Player.SetField(users, "userNameCreator", creator);

		// After the name: the rings, the name and the 0-100 count, then the success panel slides in.
		var system = Child(regis, "SystemInput");
		system.SetActive(false);
		creator.SystemInput = system;
		var input = system.AddComponent<SystemInputAnimator>();
		var circles = Child(system, "Circles").AddComponent<SystemInputCircles>();
		circles.CircleObjs = Circles(circles.gameObject, 4);
		// There is one speed per ring, so this array has four entries to match the four rings
		// built above.
		circles.CircleSpeed = new[] { 0.1f, 0.15f, 0.2f, 0.25f };
		input.Circles = circles.gameObject;
		input.YourNameText = UIText(system, "YourNameText");
		// NameText hangs off index 0 and the count off index 1, so the order of this array
		// matters.
		input.Items = new[] { InputItem(system, "NamePanel"), InputItem(system, "InputPanel") };
		input.NameText = UIText(input.Items[0].gameObject, "NameText");
		var count = UIText(input.Items[1].gameObject, "Count");
		input.LoadCountAnimator = count.gameObject.AddComponent<LoadCountAnimator>();
		input.LoadCountAnimator.Text = count;
		// The chained assignment sets all three show times to 0.5 s, and the next line does the
		// same for the hide times.
		input.ShowYourNameTime = input.ShowNameTime = input.ShowInputPanelTime = 0.5f;
		input.HideYourNameTime = input.HideNameTime = input.HideInputPanelTime = 0.5f;

		var successPanel = Child(regis, "SuccessPanel");
		successPanel.SetActive(false);
		input.SuccessPanelRectTrans = successPanel.GetComponent<RectTransform>();
		var successFader = successPanel.AddComponent<SuccessPanelFader>();
		// The fader and the count animator share one RectTransform.
		successFader.RectTrans = input.SuccessPanelRectTrans;
		successFader.CanvasGroup = successPanel.AddComponent<CanvasGroup>();

		var successful = Child(regis, "Successful");
		successful.SetActive(false);
		input.Successful = successful;
		var success = successful.AddComponent<SuccessfulAnimator>();
		var successCircles = Child(successful, "Circles").AddComponent<SuccessfulCircles>();
		// There are three rings with three speeds, matching the radar's ring speeds.
		successCircles.CircleObjs = Circles(successCircles.gameObject, 3);
		successCircles.CircleSpeed = new[] { 0.1f, 0.15f, 0.2f };
		success.Circles = successCircles.gameObject;
		success.Background = background;
		success.SuccessPanel = successFader;
		success.BackgroundTime = 1f;
		success.SuccessTime = 1f;

		// The profile on My Page, filled from GET user.
		var profile = Panel("Profile", eSCENETYPE.MYPAGE);
		// BuildMyPage hooks this text and attaches its UserSetting panel to the text's parent, so
		// BuildRegis has to run before BuildMyPage.
		users._userNameText = UIText(profile, "UserName");
		users._userRankText = UIText(profile, "UserRank");
		users._userPointText = UIText(profile, "UserPoint");
		users._userRankupPointText = UIText(profile, "UserRankupPoint");
		users._RankGageImage = UIImage(profile, "RankGage");
		users._EmblemImage = UIImage(profile, "Emblem");
	}

	// Rings, each an image with its CircleItem.
	static GameObject[] Circles(GameObject parent, int n)
	{
		// With n of 0 this returns an empty array.
		var circles = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			var circle = Child(parent, "Circle" + i).AddComponent<CircleItem>();
			circle.Image = circle.gameObject.AddComponent<Image>();
			circle.RectTrans = circle.GetComponent<RectTransform>();
			circles[i] = circle.gameObject;
		}
		return circles;
	}

	// A panel of the count screen that fades through its CanvasGroup.
	static InputPanelItem InputItem(GameObject parent, string name)
	{
		var item = Child(parent, name).AddComponent<InputPanelItem>();
		item.RectTrans = item.GetComponent<RectTransform>();
		item.CanvasGroup = item.gameObject.AddComponent<CanvasGroup>();
		return item;
	}
}
