using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

// The world: the planet's nine area grounds (the meshes whose names the area ray reads) with their
// teleport points, water, weather and rocks; the world screen with the record gauge, its buttons and
// the controller (levers A, B, X, Y and the turn stick); the world map with its small planet, area
// buttons and labels; the recorded vehicles' window.
public static partial class GameStart
{
	// The ground's distance from the planet's centre (the water bands lie below it, at 635 and 672).
	public const float PlanetRadius = 680f;

	// The area grounds' mesh names, in eAREATYPE order from DONUTS_PLAIN (WorldManager.AreaRay).
	static readonly string[] AreaGrounds = { "Lv_D_D", "Lv_P_P_top", "I", "De", "Lv_P_P_btm", "Cry", "De_Oa", "Sa", "Bui" };

	// Area index i (eAREATYPE i + 1) lies around the equator at longitude i * 40.
	public static Vector3 AreaDirection(int index)
	{
		return Quaternion.Euler(0f, index * 40f, 0f) * Vector3.forward;
	}

	static void BuildWorldScreens()
	{
		BuildPlanet();
		BuildController();
		BuildWorldScreen();
		BuildWorldMap();
		// The recorded vehicles' window: who recorded them (ApiUserManager fills it as the replays
		// are built) and the way back.
		var rec = Panel("RecMobility", eSCENETYPE.RECMOBILITY).AddComponent<RecordPanel>();
		rec.BackButton = UIButton(rec.gameObject, "BackButton", null);
		Player.SetField(rec.BackButton.gameObject.AddComponent<ButtonOnClickChangeScene>(), "sceneTypeNext", eSCENETYPE.WORLD);
		var users = Find<ApiUserManager>();
		users._recUserNameText = UIText(rec.gameObject, "UserName");
		users._recUserRankText = UIText(rec.gameObject, "UserRank");
		users._recUserCountoryText = UIText(rec.gameObject, "UserCountry");

		// The panel that a replay's action part new to me opens: the part's copy on its tile (copied
		// from the hidden template), and OK, which goes on to the replay's view.
		var got = Child(UIRoot, "GetModulePanel");
		got.SetActive(false);
		Find<WorldManager>().GetModulePanel = got;
		var modules = Find<ModuleManager>();
		modules.getModulePanelContent = Child(got, "Content").transform;
		var template = Child(got, "Prefabs");
		template.SetActive(false);
		modules.getModuleArea = UIImage(template, "ModuleArea").gameObject;
		UIButton(got, "OkButton", Find<RecordMobility>().CloseRecMobilityUI);
	}

	// Each area: its parent (the colliders WorldManager switches per area), its ground slab on the
	// "Planet" layer with AreaGround, its box of longitude and latitude for the rocks; under them a
	// core that the rays hit between the areas.
	static void BuildPlanet()
	{
		var world = Find<WorldManager>();
		var planet = world.m_Planet.gameObject;
		int planetLayer = LayerMask.NameToLayer("Planet");
		var core = Child3D(planet, "Core");
		core.layer = planetLayer;
		core.AddComponent<SphereCollider>().radius = PlanetRadius - 30f;

		world.AreaParentObject = new AreaParentObject[AreaGrounds.Length];
		for (int i = 0; i < AreaGrounds.Length; i++)
		{
			var type = (eAREATYPE)(i + 1);
			var area = Child3D(planet, "Area" + (i + 1));
			world.AreaParentObject[i] = new AreaParentObject { areaType = type, ParentObject = area };
			var ground = Child3D(area, AreaGrounds[i]);
			ground.layer = planetLayer;
			ground.transform.position = AreaDirection(i) * (PlanetRadius - 20f);
			ground.transform.up = AreaDirection(i);
			ground.AddComponent<BoxCollider>().size = new Vector3(470f, 40f, 470f);
			ground.AddComponent<AreaGround>().areaType = type;
			if (i == 0) world.EreaFloor = new[] { ground };	// the floor that GameManager.PhysicOn keeps
			world.LonlatData.Add(new LonLatitude { areaType = type, min = new Vector2(i * 40f - 20f, -20f), max = new Vector2(i * 40f + 20f, 20f) });
		}
		world.DounutArea = world.AreaParentObject[0].ParentObject.transform;
		world.DounutRock = Resources.Load<GameObject>("World/DounutRock");
		world.CubeRock = Resources.Load<GameObject>("World/CubeRock");
		world.rockNum = 10;
		world.m_DounutRock = Child3D(planet, "Rocks").transform;
		world.m_WaterSpace = Child3D(planet, "WaterSpace").transform;
		world.m_OaWaterSpace = Child3D(planet, "OaWaterSpace").transform;
		world.SnowEffect = Child3D(planet, "SnowEffect");
		world.SnowEffect.AddComponent<EllipsoidParticleEmitter>();
		world.PenStorm = Child3D(planet, "PenStorm");
		// The sky, whose two colours each area fades to (CameraEffect.setAreaEffect).
		Find<Syretec.FSEffect>().skybox = new Material(Shader.Find("Skybox/Gradient"));

		// The world camera's rig: a body that CameraJointing hinges to the vehicle's centre, under the
		// centre so that it goes with it as the hinge holds it (nothing moves bodies here); its arm
		// (above and behind), and on the arm the spot that the main camera eases to, which each
		// world entry and the pinch zoom move.
		var rig = Child3D(Find<CameraManager>().transform.Find("MobilmoCenter").gameObject, "CameraRig");
		rig.AddComponent<Rigidbody>();
		var arm = Child3D(rig, "CameraParent");
		arm.transform.localPosition = new Vector3(0f, 8f, -15f);
		Child3D(arm, "CameraSpot");
		Find<CameraManager>().CameraParent = arm.transform;

		var recording = Find<RecordingManager>();
		recording.plantObj = planet;
		recording.gameObject.AddComponent<RecordMobility>();
	}

	// The controller, shown by UIManager.SetControlUI: four levers that a press above or below their
	// middle pushes (ActionLever's thresholds are screen heights), and the turn stick.
	static void BuildController()
	{
		var ui = UIRoot.GetComponent<UIManager>();
		var controller = Child(UIRoot, "Controller");
		controller.SetActive(false);
		ui.ControlUI = controller;
		Find<RecordingManager>().Controller = controller;

		ui.ActionButton = Child(controller, "ActionLever");
		var actionLever = ui.ActionButton.AddComponent<ActionLever>();
		actionLever.LeverUp = 240f;
		actionLever.LeverDown = 160f;
		actionLever.Levers = Child(ui.ActionButton, "Levers").transform;
		var sliders = new Slider[4];
		string[] names = { "A", "B", "X", "Y" };
		for (int i = 0; i < 4; i++)
		{
			var go = UIImage(actionLever.Levers.gameObject, "Lever" + names[i]).gameObject;
			go.transform.localPosition = new Vector3(450f + i * 80f, 200f, 0f);
			sliders[i] = go.AddComponent<Slider>();
			sliders[i].minValue = -1f;
			var lever = go.AddComponent<Lever>();
			lever.LeverNum = i;
			sliders[i].onValueChanged.AddListener(v => lever.ChangeValue());
			UIImage(go, "Up").transform.localPosition = new Vector3(0f, 60f, 0f);
			UIImage(go, "Down").transform.localPosition = new Vector3(0f, -60f, 0f);
		}
		Find<ActionManager>().ActionUI = sliders;

		var stick = Child(controller, "TurnStick");
		stick.transform.localPosition = new Vector3(250f, 150f, 0f);
		var turn = stick.AddComponent<TurnStick>();
		var turnUI = UIImage(stick, "TurnUI").gameObject;
		turnUI.AddComponent<Joystick>();
		Hook(turnUI, () => turn.OnTrunButton(true), EventTriggerType.PointerDown);
		turn.TurnUI = turnUI.transform;
		ui.Rollstick = turnUI;
	}

	// The world screen: recording, the way back to My Page, the world map, the broken-vehicle notice.
	static void BuildWorldScreen()
	{
		var worldPanel = UIRoot.transform.Find("World").gameObject;
		var contents = worldPanel.AddComponent<WorldContents>();
		Find<WorldManager>().Contents = contents;
		UIButton(worldPanel, "RecordButton", Find<RecordingManager>().OnPressRecordingButton);
		UIButton(worldPanel, "MyPageButton", contents.OnMoveToMyPage);
		var map = UIButton(worldPanel, "WorldMapButton", null);
		Player.SetField(map.gameObject.AddComponent<ButtonOnClickChangeScene>(), "sceneTypeNext", eSCENETYPE.WORLDMAP);
		var breaked = UIText(worldPanel, "Breaked");
		breaked.gameObject.SetActive(false);
		Find<PlayerMobilmoManager>().BreakedTextObj = breaked.gameObject;
	}

	// The world map: the small planet (two parents that spin it, its nine area marks, the sky dome)
	// seen by the map camera, and the panel: frames, close button, nine area buttons, nine floating
	// area labels, the selected area's info (two that cross-fade) and the GO button.
	static void BuildWorldMap()
	{
		var mini = Root("MiniWorld");
		mini.layer = LayerMask.NameToLayer("MiniPlanet");
		mini.transform.position = new Vector3(0f, 3000f, 0f);
		var spin = Child3D(Child3D(mini, "Base"), "Spin");
		var miniPlanet = Child3D(spin, "MiniPlanet");
		Find<WorldManager>().MiniPlanet = miniPlanet.transform;
		var maps = Find<WorldMapManager>();
		maps.MiniAreas = new GameObject[AreaGrounds.Length];
		for (int i = 0; i < AreaGrounds.Length; i++)
		{
			maps.MiniAreas[i] = Child3D(miniPlanet, "MiniArea" + (i + 1));
			maps.MiniAreas[i].transform.localPosition = AreaDirection(i) * 5f;
		}
		maps.WorldMapSkydome = Child3D(mini, "Skydome");
		maps.WorldMapSkydome.AddComponent<MeshRenderer>();
		Find<CameraManager>().WorldMapCamera.gameObject.AddComponent<FeedbackEffect>().Shader = Shader.Find("Hidden/FeedbackEffect");

		var go = Panel("WorldMap", eSCENETYPE.WORLDMAP);
		var map = go.AddComponent<WorldMapPanel>();
		Player.SetField(UIRoot.GetComponent<UIManager>(), "m_WorldMapUI", map);
		map.Panel = go.AddComponent<CanvasGroup>();
		map.Offset = 300f;
		map.FadeOutTime = 0.5f;
		map.OneBounceEasing = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.7f, 1.1f), new Keyframe(1f, 1f));
		map.Frames = new[] { Child(go, "Frame0"), Child(go, "Frame1") };
		map.CloseButtonTrigger = Hook(UIImage(go, "CloseButton").gameObject, map.OnWorldMapEnd);

		var buttons = Child(go, "SelectButtons").AddComponent<SelectAreaButtonListener>();
		map.SelectButtons = buttons;
		buttons.Panel = map;
		buttons.AreaButtons = new Button[AreaGrounds.Length];
		buttons.AreaButtonTriggers = new EventTrigger[AreaGrounds.Length];
		map.AreaIcons = new Sprite[AreaGrounds.Length];
		var points = Child(go, "AreaPoints").AddComponent<CanvasGroup>();
		map.AreaPoints = new AreaPoint[AreaGrounds.Length];
		var line = new Material(Shader.Find("Sprites/Default"));
		for (int i = 0; i < AreaGrounds.Length; i++)
		{
			var button = UIButton(buttons.gameObject, "AreaButton" + (i + 1), null);
			buttons.AreaButtons[i] = button;
			buttons.AreaButtonTriggers[i] = button.gameObject.AddComponent<EventTrigger>();
			button.gameObject.AddComponent<CanvasGroup>();
			var areaButton = button.gameObject.AddComponent<AreaButton>();
			areaButton.Frame = UIImage(button.gameObject, "Frame");
			areaButton.Decided = Child(button.gameObject, "Decided").AddComponent<CanvasGroup>();
			map.AreaIcons[i] = Resources.Load<Sprite>("WorldMap/Area" + (i + 1));

			var pointButton = UIButton(points.gameObject, "AreaPoint" + (i + 1), null);
			var point = pointButton.gameObject.AddComponent<AreaPoint>();
			point.AreaPointButton = pointButton;
			point.Trigger = pointButton.gameObject.AddComponent<EventTrigger>();
			point.AreaPoints = points;
			point.Unselected = Child(point.gameObject, "Unselected").AddComponent<CanvasGroup>();
			point.Selection = Child(point.gameObject, "Selection").AddComponent<CanvasGroup>();
			point.UnselectedName = UIText(point.Unselected.gameObject, "Name");
			point.SelectionName = UIText(point.Selection.gameObject, "Name");
			point.Line = point.gameObject.AddComponent<LineRenderer>();
			point.Line.sharedMaterial = line;
			map.AreaPoints[i] = point;
		}

		var select = Child(go, "SelectPanel");
		map.SelectPanelGroup = select.AddComponent<CanvasGroup>();
		map.SelectPanel = select.AddComponent<AreaSelectPanel>();
		var fader = select.AddComponent<AreaInfoCrossFader>();
		map.SelectPanel.m_Fader = fader;
		fader.AreaInfos = new AreaInfo[2];
		for (int i = 0; i < 2; i++)
		{
			var info = Child(select, "Info" + i).AddComponent<AreaInfo>();
			info.Infos = info.gameObject.AddComponent<CanvasGroup>();
			info.Icon = UIImage(info.gameObject, "Icon");
			info.AreaName = UIText(info.gameObject, "Name");
			info.AreaNameOutline = info.AreaName.gameObject.AddComponent<Shadow>();
			info.AreaLeads = new[] { UIText(info.gameObject, "Lead0"), UIText(info.gameObject, "Lead1"), UIText(info.gameObject, "Lead2") };
			fader.AreaInfos[i] = info;
		}

		var goButton = UIButton(go, "GoButton", null);
		map.GoButtonGroup = goButton.gameObject.AddComponent<CanvasGroup>();
		buttons.GoButton = goButton;
		buttons.GoButtonTriggers = Hook(goButton.gameObject, buttons.OnTeleportToArea);
		map.Go = UIText(goButton.gameObject, "Go", "GO");
		map.GoOutline = map.Go.gameObject.AddComponent<Shadow>();
	}
}
