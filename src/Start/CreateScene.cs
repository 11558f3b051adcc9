using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The vehicle build: the screen that picks what to build, the core carousel, the build screen with
// its parts bar, parts view, colour palette and buttons, the areas where the model and the picked
// part stand with the modelling camera and the sub camera that look at them; the test drive, the
// naming of a new vehicle, and the edit button on My Page.
public static partial class GameStart
{
	// The parts that the parts bar offers and the cores of the carousel (Resources/Parts).
	static readonly string[] PartNames = { "partsCube", "partsSphere", "partsCapsule" };
	// The vehicle carousel's order: the tutorial turns it right once, to the core whose joints take
	// its action part (PartsId 1, the cube).
	static readonly string[] VehicleCores = { "partsSphere", "partsCube", "partsCapsule" };

	static void BuildCreate()
	{
		var creates = Find<CreateManager>();
		var cameras = Find<CameraManager>();

		// The model stands in the create area, in front of the modelling camera that turns about it;
		// the picked part stands in the parts area, in front of the sub camera. Far apart, so that
		// each camera's rays meet only its own objects.
		var createArea = Root("CreateArea");
		createArea.transform.position = new Vector3(0f, 500f, 0f);
		creates.m_CreateArea = createArea.transform;
		var center = Child3D(cameras.gameObject, "ModelingCameraCenter");
		center.transform.position = createArea.transform.position;
		cameras.ModelingCameraCenter = center.transform;
		cameras.ModelingCamera = Child3D(center, "ModelingCamera").AddComponent<Camera>();

		var partsArea = Root("PartsArea");
		partsArea.transform.position = new Vector3(0f, 600f, 0f);
		creates.m_PartsArea = partsArea.transform;
		cameras.SubCamera = Child3D(partsArea, "SubCamera").AddComponent<Camera>();
		cameras.FrontSubCamera = Child3D(partsArea, "FrontSubCamera").AddComponent<Camera>();

		// A joint tapped for joining shows the selected mark, the others the plain one; the arrow
		// between the two views runs along the joint line.
		creates.SelectJoint = Resources.Load<Sprite>("Create/JointSelect");
		creates.NoSelectJoint = Resources.Load<Sprite>("Create/JointNoSelect");
		creates.JointLine = Child3D(creates.gameObject, "JointLine").AddComponent<LineRenderer>();
		creates.JointLine.enabled = false;
		var prefabs = Child3D(creates.gameObject, "Prefabs");
		prefabs.SetActive(false);
		var grid = Child3D(prefabs, "Grid");
		grid.AddComponent<CreateGrid>();
		Child3D(grid, "Light").AddComponent<Light>();
		creates.GridPrefab = grid;

		// What to build: a vehicle or an action part.
		var modeSelect = Child(Panel("CreateModeSelect", eSCENETYPE.CREATEMODESELECT), "Select").AddComponent<CreateModeSelect>();
		UIButton(modeSelect.gameObject, "MobilmoButton", modeSelect.OnMoveToMobilmo);
		UIButton(modeSelect.gameObject, "ModuleButton", modeSelect.OnMoveToModule);
		var ui = UIRoot.GetComponent<UIManager>();
		Player.SetField(ui, "m_CreateModeSelect", modeSelect);

		// The core carousel, then the build screen (the connector's two steps).
		var panel = creates.Mobilmo.GetComponent<MobilmoPanel>();
		var conect = creates.Mobilmo.GetComponent<MobilimoPartsConect>();
		var coreSelect = CoreCarousel(creates.Mobilmo, "CoreSelect", VehicleCores);
		var modeling = coreSelect.ModelingPanel;
		panel.CoreSelect = coreSelect.gameObject;
		panel.PartsConect = modeling;
		conect.Sequences = new[] { coreSelect.gameObject, modeling };
		Player.SetField(ui, "m_CoreSelectUIGO", coreSelect.gameObject);
		Player.SetField(ui, "m_MobilmoPartsConect", conect);

		// The build screen's side buttons, which slide out while a sub window is open.
		var sliders = creates.Mobilmo.transform.parent.gameObject.AddComponent<PartsPanelSliders>();
		cameras.GetComponent<SubCameraHandler>().PartsPanelSliders = conect.Sliders = sliders;
		var complete = UIButton(modeling, "CompleteButton", conect.OnCompleteModeling).gameObject;
		panel.CompleteButton = new GameObject[2];
		panel.CompleteButton[0] = complete;
		sliders.CompleteButton = new GameObject[2];
		sliders.CompleteButton[0] = complete;
		sliders.PartsBarButton = new GameObject[2];
		sliders.PartsBarButton[0] = UIButton(modeling, "PartsBarButton", conect.OnPartsListShow).gameObject;
		sliders.BackCoreSelectButton = new GameObject[2];
		sliders.BackCoreSelectButton[0] = UIButton(modeling, "BackCoreSelectButton", conect.OnBackToCoreSelect).gameObject;
		sliders.BackButton = new GameObject[2];
		sliders.BackButton[0] = UIButton(modeling, "BackButton", conect.OnPartsListHide).gameObject;
		sliders.ConfigButton = new GameObject[2];
		sliders.ConfigButton[0] = UIButton(modeling, "ConfigButton", conect.OnConfigPanelShow).gameObject;
		// OnBackKey tells an open config panel by the complete button being out: the buttons that the
		// panel puts out (PartsBarButton) stand for it.
		Player.SetField(ui, "m_gCompleteButton", sliders.PartsBarButton[0]);
		Player.SetField(ui, "m_gBackCoreSelectButton", sliders.BackCoreSelectButton[0]);
		Player.SetField(ui, "m_gBackSelectButton", sliders.BackButton[0]);
		var resetPanel = Child(modeling, "ResetPanel");
		conect.Contents = new MobilmoPartsConectContents
		{
			ResetPanel = resetPanel.AddComponent<CanvasGroup>(),
			ResetPanelRectTrans = resetPanel.GetComponent<RectTransform>(),
			CameraResetButton = UIButton(resetPanel, "CameraResetButton", conect.OnResetCamera),
			PartsDeleteButton = UIButton(resetPanel, "PartsDeleteButton", conect.OnPartsDelete),
		};
		creates.MobilmoLimitErrorObj = UIText(modeling, "LimitError").gameObject;
		creates.MobilmoLimitErrorObj.SetActive(false);
		creates.ModuleLimitErrorObj = UIText(creates.Module, "LimitError").gameObject;
		creates.ModuleLimitErrorObj.SetActive(false);
		creates.PartsConfigs = new PartsConfig[2];
		creates.PartsConfigs[1] = Child(modeling, "PartsConfig").AddComponent<PartsConfig>();

		// The parts list: the action parts first, the frame parts a tab away, each button picking
		// its part by name. It and the panels below stand beside the two steps, so that they have
		// woken when the screen first slides them out.
		var partsPanel = Child(creates.Mobilmo, "PartsPanel");
		sliders.PartsPanel = new SlideInOut[2];
		sliders.PartsPanel[0] = Slide(partsPanel, -75f, -300f);
		var bar = Child(partsPanel, "PartsBar");
		var partsBar = conect.PartsBar = bar.AddComponent<PartsBarSwitch>();
		var select = bar.AddComponent<SelectPartsPanel>();
		select.PartsBarSwitch = partsBar;
		var primitive = new BarContants { Tab = UIImage(bar, "PrimitiveTab").gameObject, Scroll = Child(bar, "PrimitiveScroll") };
		foreach (string name in PartNames)
		{
			UIButton(primitive.Scroll, name, () => creates.ObjSelect(name));
		}
		var action = new BarContants { Tab = UIImage(bar, "ActionTab").gameObject, Scroll = Child(bar, "ActionScroll") };
		partsBar.PrimitiveBar.Add(primitive);
		partsBar.ModuleBar.Add(action);
		select.Scrolls = new[] { primitive.Scroll, action.Scroll };
		select.Tabs = new[] { primitive.Tab, action.Tab };
		select.Buttons = new[] { UIButton(bar, "ActionPartsButton", select.OnSwitchToActionPartsList).gameObject,
			UIButton(bar, "PrimitivePartsButton", select.OnSwitchToPrimitivePartsList).gameObject };
		var modules = Find<ModuleManager>();
		modules.selectActionPartsPanel = Child(action.Scroll, "Content");
		var entry = UIButton(prefabs, "ActionPartsEntry", null).gameObject;
		UIButton(entry, "Play", null);
		modules.selectModuleArea = entry;
		sliders.ActionPartsPanel = Slide(Child(creates.Mobilmo, "ActionPartsPanel"), 0f, 0f);

		// The picked part's view with its size, shown while a part is being placed (in both build modes).
		var view = Child(creates.Mobilmo.transform.parent.gameObject, "PartsViewPanel");
		sliders.PartsViewPanel = Slide(view, 0f, 750f);
		var viewPanel = conect.PartsViewPanel = view.AddComponent<PartsViewPanel>();
		viewPanel.ActionPartsPanel = sliders.ActionPartsPanel.gameObject;
		viewPanel.ScaleButtons = new[] { ScaleButton(view, "ScaleUp", viewPanel.OnPartsToScaleUp), ScaleButton(view, "ScaleDown", viewPanel.OnPartsToScaleDown) };
		creates.CrePartsScaleText = UIText(view, "Scale", "100");

		// The settings panel: the selected part's angle sliders (SliderMaster's panel 2) and the colour palette.
		var config = conect.ConfigPanel = Child(creates.Mobilmo, "ConfigPanel").AddComponent<ModelingConfigPanel>();
		config.Slider = Slide(config.gameObject, 0f, 750f);
		sliders.ConfigPanel = new SlideInOut[2];
		sliders.ConfigPanel[0] = config.Slider;
		var angles = Child(config.gameObject, "AngleSliders");
		var master = Find<SliderMaster>();
		master.ConfigPanels = new ConfigPanel[3];
		master.ConfigPanels[2] = new ConfigPanel
		{
			Rotation = UIImage(angles, "Rotation").gameObject.AddComponent<Slider>(),
			SlopeX = UIImage(angles, "SlopeX").gameObject.AddComponent<Slider>(),
			SlopeY = UIImage(angles, "SlopeY").gameObject.AddComponent<Slider>(),
		};
		var colors = Find<ColorManager>();
		var palette = Child(config.gameObject, "Palette");
		for (int i = 0; i < colors.ColorRGBA.Length; i++)
		{
			int id = i;
			UIButton(palette, "Color" + i, () => colors.ColorChange(id));
		}
		UIButton(config.gameObject, "CloseButton", conect.OnConfigPanelHide);

		// The test drive: a copy of the model on a field, then on to naming.
		var demoPanel = Panel("DemoWorld", eSCENETYPE.DEMOWORLD);
		var demo = demoPanel.AddComponent<DemoWorldContents>();
		demo.DemoWorld = demoPanel.AddComponent<DemoWorld>();
		var field = Child3D(prefabs, "DemoField");
		field.layer = LayerMask.NameToLayer("Planet");
		field.AddComponent<BoxCollider>().size = new Vector3(200f, 1f, 200f);
		demo.DemoWorld.FieldPrefab = field;
		UIButton(demoPanel, "NameNewButton", demo.OnMoveToNameNew);
		UIButton(demoPanel, "BackButton", demo.OnBackToActionSet);
		Player.SetField(UIRoot.GetComponent<UIManager>(), "m_DemoWorldCOntents", demo);

		// Naming the new vehicle: the name field and its OK button, whose click the panel hooks itself.
		var nameNew = Panel("NameNew", eSCENETYPE.NAME_NEW).AddComponent<MobilityNameEditPanel>();
		nameNew.nameInputField = UIInputField(nameNew.gameObject, "NameInput");
		nameNew.CreateButton = UIButton(nameNew.gameObject, "OkButton", null);
		Player.SetField(Find<ApiUserManager>(), "NameNewPanel", nameNew);

		// My Page's edit button: the shown vehicle rebuilt in the build screen.
		var myPage = Find<MyPageManager>().Contents.gameObject;
		var edit = UIButton(myPage, "EditButton", null).gameObject.AddComponent<EditMobilmo>();
		edit.GetComponent<Button>().onClick.AddListener(edit.ClickEditMobilmoButton);
	}

	// A panel that slides in and out along x, starting out.
	static SlideInOut Slide(GameObject go, float active, float nonActive)
	{
		var slide = go.AddComponent<SlideInOut>();
		slide.ActivePos = new Vector2(active, 0f);
		slide.NonActive = new Vector2(nonActive, 0f);
		go.GetComponent<RectTransform>().anchoredPosition = slide.NonActive;
		return slide;
	}

	// A core carousel with its arrows, and the build step (PartsConect) beside it that a picked core
	// opens, hidden till then: the carousel's ModelingPanel.
	static CoreSelect CoreCarousel(GameObject parent, string name, string[] cores)
	{
		var coreSelect = Child(parent, name).AddComponent<CoreSelect>();
		var modeling = Child(parent, "PartsConect");
		modeling.SetActive(false);
		coreSelect.selectCores = System.Array.ConvertAll(cores, part => new CoreContent { Prefab = Resources.Load<GameObject>("Parts/" + part) });
		coreSelect.ModelingPanel = modeling;
		coreSelect.leftSelect = UIButton(coreSelect.gameObject, "Left", coreSelect.OnSelectToLeft).GetComponent<Image>();
		coreSelect.rightSelect = UIButton(coreSelect.gameObject, "Right", coreSelect.OnSelectToRight).GetComponent<Image>();
		return coreSelect;
	}

	// A size button, pressed through its EventTrigger, which the parts view switches off while the list is open.
	static Button ScaleButton(GameObject parent, string name, UnityEngine.Events.UnityAction handler)
	{
		var button = UIButton(parent, name, null);
		Hook(button.gameObject, handler, EventTriggerType.PointerDown);
		return button;
	}
}
