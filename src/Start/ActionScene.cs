using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Action parts: the build of a module (its core carousel and build screen, the second of the create
// screen's two modes), the pose editor (ACTION) with its action names and the camera that shoots the
// poses, the screen that sets a vehicle's modules on its A/B/X/Y buttons (ACTIONPARTSSET), and My
// Page's action-parts panel.
public static partial class GameStart
{
	static void BuildActionParts()
	{
		var prefabs = Child(Find<ActionManager>().gameObject, "Prefabs");
		prefabs.SetActive(false);
		BuildModuleCreate();
		BuildAction(prefabs);
		BuildActionSet(prefabs);
		BuildActionPartsPanel(prefabs);
	}

	// The module's core carousel, then its build screen: the side buttons (index 1 of the create
	// screen's sliders), the parts list, the settings panel; the parts view is the vehicle build's.
	static void BuildModuleCreate()
	{
		var creates = Find<CreateManager>();
		var panel = creates.Module.GetComponent<ModulePanel>();
		var conect = creates.Module.GetComponent<ModulePartsConect>();
		var mobilmo = creates.Mobilmo.GetComponent<MobilimoPartsConect>();
		var mobilmoPanel = creates.Mobilmo.GetComponent<MobilmoPanel>();
		var sliders = mobilmo.Sliders;

		var coreSelect = CoreCarousel(creates.Module, "ModuleSelect", PartNames);
		var modeling = coreSelect.ModelingPanel;
		panel.ModuleSelect = coreSelect.gameObject;
		Find<MyPageManager>().createPanel = new[] { mobilmoPanel.CoreSelect, coreSelect.gameObject };
		panel.PartsConect = modeling;
		conect.Sequences = new[] { coreSelect.gameObject, modeling };
		conect.Sliders = sliders;
		var ui = UIRoot.GetComponent<UIManager>();
		Player.SetField(ui, "m_CoreSelectModuleUIGO", coreSelect.gameObject);
		Player.SetField(ui, "m_ModulePartsConect", conect);

		var complete = UIButton(modeling, "CompleteButton", conect.OnCompleteModeling).gameObject;
		mobilmoPanel.CompleteButton[1] = complete;
		sliders.CompleteButton[1] = complete;
		sliders.PartsBarButton[1] = UIButton(modeling, "PartsBarButton", conect.OnPartsListShow).gameObject;
		sliders.BackCoreSelectButton[1] = UIButton(modeling, "BackCoreSelectButton", conect.OnBackToCoreSelect).gameObject;
		sliders.BackButton[1] = UIButton(modeling, "BackButton", conect.OnPartsListHide).gameObject;
		sliders.ConfigButton[1] = UIButton(modeling, "ConfigButton", conect.OnConfigPanelShow).gameObject;
		Player.SetField(ui, "m_gCompleteModuleButton", sliders.PartsBarButton[1]);
		Player.SetField(ui, "m_gBackCoreSelectModuleButton", sliders.BackCoreSelectButton[1]);
		Player.SetField(ui, "m_gBackSelectModuleButton", sliders.BackButton[1]);
		var resetPanel = Child(modeling, "ResetPanel");
		conect.Contents = new ModulePartsConectContents
		{
			ResetPanelRectTrans = resetPanel.GetComponent<RectTransform>(),
			CameraResetButton = UIButton(resetPanel, "CameraResetButton", conect.OnResetCamera),
			PartsDeleteButton = UIButton(resetPanel, "PartsDeleteButton", conect.OnPartsDelete),
		};

		// The frame parts, each button picking its part by name, and the settings panel: beside the
		// two steps, so that they have woken when the create screen first slides them out.
		var partsPanel = Child(creates.Module, "PartsPanel");
		sliders.PartsPanel[1] = Slide(partsPanel, -75f, -300f);
		foreach (string name in PartNames)
		{
			UIButton(partsPanel, name, () => creates.ObjSelect(name));
		}

		conect.PartsViewPanel = mobilmo.PartsViewPanel;
		var config = conect.ConfigPanel = Child(creates.Module, "ConfigPanel").AddComponent<ModelingConfigPanel>();
		config.Slider = sliders.ConfigPanel[1] = Slide(config.gameObject, 0f, 750f);
	}

	// The pose editor: the action button that opens the list of action names, the four pose slots
	// (their "+" sets a pose), the finish button; the sliders that show a picked part's angles.
	static void BuildAction(GameObject prefabs)
	{
		var actions = Find<ActionManager>();
		var cameras = Find<CameraManager>();
		var page = UIRoot.transform.Find("Action").gameObject;
		var set = page.AddComponent<ActionSet>();

		// A drag on a part turns it half a degree a pixel.
		var rotation = Find<RotationController>();
		rotation.OffsetSpeedX = 0.5f;
		rotation.OffsetSpeedY = 0.5f;
		var camera = Child3D(cameras.ModelingCameraCenter.gameObject, "CreateCamera").AddComponent<Camera>();
		camera.enabled = false;
		actions.createCamera = camera;
		for (int i = 1; i < actions.Poses.Length; i++)
		{
			int pose = i;
			actions.Poses[i].Plus.onClick.AddListener(() => actions.OnSetAnim(pose));
			actions.Poses[i].Button.onClick.AddListener(() => actions.OnPoseSelect(pose));
			actions.Poses[i].Delete.GetComponent<Button>().onClick.AddListener(() => actions.OnActionDelete(pose));
		}

		set.ActionButton = UIButton(page, "ActionButton", set.OnActionListShow);
		UIText(set.ActionButton.gameObject, "Text", "+");
		set.ActionTitle = UIText(page, "ActionTitle").gameObject;
		set.PoseTitle = UIText(page, "PoseTitle").gameObject;
		set.PoseTitle.SetActive(false);
		set.ActionListPanel = Child(page, "ActionListPanel");
		set.ActionListPanel.SetActive(false);
		set.CompleteButton = UIButton(page, "CompleteButton", set.OnMoveToActionSet);
		var ui = UIRoot.GetComponent<UIManager>();
		Player.SetField(ui, "m_ActionSet", set);
		Player.SetField(ui, "m_ActionNamePanel", set.ActionListPanel);
		Player.SetField(ui, "m_ActionTitle", set.ActionTitle);
		Player.SetField(ui, "m_PoseTitle", set.PoseTitle);
		// The size panel, out at the side: back slides it out, or snaps it out on the way to the build.
		var configPanel = set.ActionConfigPanel = Child(page, "ConfigPanel").AddComponent<ActionConfigPanel>();
		configPanel.ConfigPanel = configPanel.gameObject;
		Player.SetField(ui, "m_ActionSlidePanel", Slide(configPanel.gameObject, 0f, 75f));

		// The list of action names: one button a name, with its label and an icon as wide as the label.
		var buttons = set.ActionButtons = Child(set.ActionListPanel, "ActionButtons").AddComponent<ActionButtons>();
		actions.ActionButtons = buttons.gameObject;
		buttons.ActionButton = set.ActionButton.gameObject;
		buttons.ActionTitle = set.ActionTitle;
		buttons.PoseTitle = set.PoseTitle;
		buttons.ActionListPanel = set.ActionListPanel;
		var item = UIImage(prefabs, "ActionIconButton");
		item.gameObject.AddComponent<EventTrigger>();
		UIText(item.gameObject, "Text");
		var icon = item.gameObject.AddComponent<ActionIconList>();
		icon.Icons = new Sprite[4];
		icon.Width = new[] { 94.5f, 140f, 190f, 240f };
		icon.ActionIcon = item;
		buttons.ActionIconButtonPrefab = item.gameObject;

		// The angle sliders: panel 0 for the module build, 1 for the pose editor; the energy sliders.
		var master = Find<SliderMaster>();
		master.ConfigPanels[0] = AngleSliders(creates: true);
		master.ConfigPanels[1] = AngleSliders(creates: false);
		master.EnagySlider = UIImage(Child(page, "Enagy"), "EnagySlider").gameObject.AddComponent<Slider>();
		master.ActionEnagySlider = UIImage(page, "ActionEnagySlider").gameObject.AddComponent<Slider>();
	}

	// Three sliders (rotation, slope X, slope Y) on the module build's settings panel or the pose editor.
	static ConfigPanel AngleSliders(bool creates)
	{
		var parent = creates ? Find<CreateManager>().Module.GetComponent<ModulePartsConect>().ConfigPanel.gameObject : UIRoot.transform.Find("Action").gameObject;
		var sliders = Child(parent, "AngleSliders");
		return new ConfigPanel
		{
			Rotation = UIImage(sliders, "Rotation").gameObject.AddComponent<Slider>(),
			SlopeX = UIImage(sliders, "SlopeX").gameObject.AddComponent<Slider>(),
			SlopeY = UIImage(sliders, "SlopeY").gameObject.AddComponent<Slider>(),
		};
	}

	// The action-set screen: the vehicle's copy in the mobility area, the X/Y/A/B buttons, the list
	// of its modules and the set area that a module is dragged to, complete and back.
	static void BuildActionSet(GameObject prefabs)
	{
		Find<CreateManager>().m_MobilityArea = Find<CameraAreaMonitor>().AreaObjs.MobilityArea.transform;

		// On a canvas of its own, which stays on while the screen hides the main one: the action-set
		// camera's, at scale 0.01 where a canvas unit is a screen pixel (the screen's half height
		// over the tangent of the camera's half field of view, in front of it).
		var canvas = Root("MobilityCanvas", true);
		var camera = Find<CameraManager>().MobilityCamera;
		var mobility = canvas.AddComponent<Canvas>();
		mobility.renderMode = RenderMode.ScreenSpaceCamera;
		mobility.worldCamera = camera;
		canvas.transform.position = camera.transform.position + Vector3.forward * (Screen.height * 0.005f / Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad));
		canvas.transform.localScale = Vector3.one * 0.01f;
		canvas.AddComponent<GraphicRaycaster>();
		UIRoot.GetComponent<UIManager>().UImodules.Add(canvas.transform);
		var page = Panel("ActionPartsSet", eSCENETYPE.ACTIONPARTSSET);
		page.transform.SetParent(canvas.transform, false);
		var action = page.AddComponent<MobilmoAction>();
		action.Background = page.AddComponent<Image>();
		Find<MyPageManager>().Contents.mobilmoAction = action;
		var move = action.MoveSet = Child(page, "MoveSet").AddComponent<MoveSet>();
		move.mobilmoAction = action;
		Player.SetField(UIRoot.GetComponent<UIManager>(), "m_MoveSet", move);

		string[] names = { "X", "Y", "A", "B" };
		move.ActionButtons = new Image[4];
		move.ActionButtonTrans = new RectTransform[4];
		for (int i = 0; i < 4; i++)
		{
			int num = i;
			move.ActionButtons[i] = UIButton(move.gameObject, "Button" + names[i], () => action.OnSwitchAction(num)).GetComponent<Image>();
			move.ActionButtonTrans[i] = move.ActionButtons[i].rectTransform;
		}
		// The areas lay their entries out from their upper left corners, where the drops' rectangles
		// start (300 by 350 and 1136 by 175 canvas units, right and down): the list on the left
		// below the copy, whose entries' looks show between world heights -3.5 and 5.5, canvas
		// heights -250 to 650 (MobilmoAction._OutOfListRange); the set area at the screen's foot.
		var list = Child(move.gameObject, "ListArea");
		list.AddComponent<VerticalLayoutGroup>();
		list.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
		list.transform.localPosition = new Vector3(-375f, 100f, 0f);
		var setArea = Child(move.gameObject, "SetArea");
		setArea.AddComponent<HorizontalLayoutGroup>();
		setArea.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
		setArea.transform.localPosition = new Vector3(-375f, -400f, 0f);
		move.ActionArea = new[] { list, setArea };
		UIButton(move.gameObject, "CompleteButton", move.OnCompleteTo);
		UIButton(move.gameObject, "BackButton", move.OnBackTo);

		// An entry: the module's look in the list, or in the set area with its delete button; as
		// wide as the list, its look on its left.
		var entry = UIImage(prefabs, "ActionObj").gameObject.AddComponent<ActionObj>();
		entry.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, 100f);
		var inList = Child(entry.gameObject, "List");
		var inSet = Child(entry.gameObject, "Set");
		inSet.SetActive(false);
		entry.Contents = new Contents { List = inList, Set = inSet };
		entry.ActionListContetns = new ActionListContetns { Image = Child(inList, "Image").AddComponent<RawImage>(), Text = UIText(inList, "Text") };
		entry.ActionSetContetns = new ActionSetContetns { Image = Child(inSet, "Image").AddComponent<RawImage>(), Text = UIText(inSet, "Text"), DeleteButton = UIButton(inSet, "DeleteButton", null) };
		move.ActionContents = new ActionContents { ActionObjPrefab = entry.gameObject };
	}

	// My Page's action-parts panel: the module tab's list of action parts with its count, the frame
	// parts tab, the menu with the delete button that a selected part of one's own shows, back.
	static void BuildActionPartsPanel(GameObject prefabs)
	{
		var modules = Find<ModuleManager>();
		var panel = Panel("ActionPartsPanel", eSCENETYPE.ACTIONPARTSPANEL).AddComponent<ActionPartsPanelController>();
		var go = panel.gameObject;
		Player.SetField(UIRoot.GetComponent<UIManager>(), "ActionPartsPanelCntr", panel);
		Player.SetField(modules, "m_actionPartsPanelController", panel);

		var tabs = new GameObject[2];
		var lists = new GameObject[2];
		string[] names = { "Primitive", "Module" };
		for (int i = 0; i < 2; i++)
		{
			tabs[i] = UIImage(go, names[i] + "Tab").gameObject;
			UIText(tabs[i], "Text", names[i]);
			lists[i] = Child(go, names[i] + "List");
			lists[i].AddComponent<ScrollRect>();
		}
		Player.SetField(panel, "m_SelectButtons", tabs);
		Player.SetField(panel, "m_SelectButtonSprite", new Sprite[2]);
		Player.SetField(panel, "m_selectPanel", lists);
		Player.SetField(modules, "actionPartsPanel", Child(lists[1], "Content"));
		panel.actionCntPanel = UIImage(go, "ActionCount");
		panel.actionCntText = UIText(panel.actionCntPanel.gameObject, "Text");

		var menu = Child(go, "Menu");
		Player.SetField(panel, "m_MenuButtons", new[] { menu });
		modules.actionPartsListMenuButtons = new[] { UIButton(menu, "DeleteButton", modules.DeleteActionParts).gameObject };
		UIButton(go, "BackButton", panel.OnEndToMyPageReturn);

		// An entry: the button's image (lit when selected), the badge with its type, the play button.
		var area = UIImage(prefabs, "MyModuleArea").gameObject;
		UIText(UIImage(area, "Badge").gameObject, "Text");
		UIButton(area, "Play", null);
		Player.SetField(modules, "myModuleArea", area);
	}
}
