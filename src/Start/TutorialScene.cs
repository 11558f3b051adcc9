using UnityEngine;
using UnityEngine.UI;

// The tutorial: the TUTORIAL screen's intro (rings, the hello-world frames and their typed logo), and on
// a canvas of its own, which stays on while the tutorial hides the main one, the talk panel with its
// talk button, the circle and finger hints; the screens' objects that the tutorial's actions drive.
public static partial class GameStart
{
	static void BuildTutorial()
	{
		var tutorials = Find<TutorialManager>();

		// The intro on the TUTORIAL screen: three rings, then the frames open and the logo is typed.
		var intro = UIRoot.transform.Find("Tutorial").gameObject;
		var animator = intro.AddComponent<TutorialAnimator>();
		animator.FrameTime = 0.5f;
		var circles = Child(intro, "Circles").AddComponent<TutorialCircles>();
		circles.CircleObjs = Circles(circles.gameObject, 3);
		circles.CircleSpeed = new[] { 0.1f, 0.15f, 0.2f };
		var hello = Child(intro, "HelloWorldPanel").AddComponent<HelloWorldPanel>();
		hello.HelloWorldText = UIText(hello.gameObject, "HelloWorldText");
		hello.Frames = new RectTransform[4];
		for (int i = 0; i < 4; i++)
		{
			hello.Frames[i] = UIImage(hello.gameObject, "Frame" + i).rectTransform;
		}
		hello.LogoText = "Hello World";
		hello.TextSpeed = 1f;
		animator.HelloWorldPanel = hello.gameObject;

		// The talk panel, moved onto the tutorial's canvas: the guide and its name, the talk button
		// over the line and its next arrow.
		var canvas = Root("TutorialCanvas", true);
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<GraphicRaycaster>();
		var talk = tutorials.TalkPanelObj;
		talk.transform.SetParent(canvas.transform, false);
		talk.SetActive(false);
		var panel = talk.GetComponent<TalkPanel>();
		panel.Navit = UIImage(talk, "Navit").gameObject;
		panel.Navit.SetActive(false);
		panel.NavitName = UIText(talk, "NavitName", "Navi");
		tutorials.talkButton = UIButton(talk, "TalkButton", tutorials.OnTalkButton);
		tutorials.talkNextButton = UIImage(tutorials.talkButton.gameObject, "NextArrow").gameObject;

		// The hints: the circle (its ring turns) and the finger; the area ring around the start point.
		var circle = UIImage(canvas, "Circle");
		circle.gameObject.AddComponent<TutorialPointCircle>().Circle = UIImage(circle.gameObject, "Ring");
		circle.gameObject.SetActive(false);
		tutorials.CircleRectTran = circle.rectTransform;
		tutorials.FingerRectTran = UIImage(canvas, "Finger").rectTransform;
		tutorials.FingerRectTran.gameObject.SetActive(false);
		tutorials.MobilmoArea = UIImage(canvas, "MobilmoArea").gameObject;
		tutorials.MobilmoArea.SetActive(false);
		tutorials.t_CanvasRayCaster = UIRoot.GetComponent<GraphicRaycaster>();

		// The replays: the world's first visitors, the player's own run, and the run met after it.
		tutorials.DummyStartRecord = Resources.Load<TextAsset>("Text/DummyStartRecord");
		tutorials.DummyMyRecord = Resources.Load<TextAsset>("Text/DummyMyRecord");
		tutorials.DummyRecord = Resources.Load<TextAsset>("Text/DummyRecord");

		// What the actions drive and the buttons that their hints point at.
		var creates = Find<CreateManager>();
		// The module build stays off until SelectCreateMode shows it, or its carousel's cores would
		// stand among the vehicle carousel's ones.
		creates.Module.SetActive(false);
		tutorials.t_CoreSelect = creates.Mobilmo.GetComponentInChildren<CoreSelect>(true);
		tutorials.t_PartsConect = creates.Mobilmo.GetComponent<MobilimoPartsConect>();
		tutorials.t_MoveSet = Find<MoveSet>();
		tutorials.t_WorldContents = Find<WorldContents>();
		tutorials.t_RecodeMobility = Find<RecordMobility>();
		tutorials.t_MobilmoAction = Find<MobilmoAction>();
		tutorials.t_DemoWorld = Find<DemoWorld>();
		tutorials.mobilmoDnaCon = Find<MobilmoDnaController>();
		tutorials.partsListButtonTran = RectAt("Create/Mobilmo/PartsConect/PartsBarButton");
		tutorials.modelingCompleteButton = RectAt("Create/Mobilmo/PartsConect/CompleteButton");
		tutorials.LeverX = RectAt("Controller/ActionLever/Levers/LeverX");
		tutorials.RollControl = RectAt("Controller/TurnStick/TurnUI");
		tutorials.createButton = RectAt("MenuBar/CreateButton");
		tutorials.t_WorldButton = RectAt("MyPage/WorldButton");
		tutorials.RecButton = RectAt("World/RecordButton");

		// The encounter's "got an action part" note in the vehicle view, closed by its OK button.
		var dna = tutorials.mobilmoDnaCon;
		dna.TutorialGetModulePanel = Child(dna.gameObject, "TutorialGetModulePanel");
		dna.TutorialGetModulePanel.SetActive(false);
		UIButton(dna.TutorialGetModulePanel, "OkButton", dna.TutorialGetModuleOk);
	}

	// The RectTransform at that path under the UI root.
	static RectTransform RectAt(string path)
	{
		return (RectTransform)UIRoot.transform.Find(path);
	}
}
