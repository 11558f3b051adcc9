using System;
using System.Collections.Generic;
using Syretec;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// The "Main" scene: every manager that the code finds by type, with the components it takes from
// its own object and the fields it reads as it starts; the cameras, the planets and the UI root with
// one panel list per screen. The screens' builders (TitleScene.cs, ...) add their objects to it.
public static partial class GameStart
{
	// The scene's root objects: built inactive, then woken together in this order, as a loaded scene is.
	static readonly List<GameObject> s_Roots = new List<GameObject>();

	// The UI canvas (UIManager.UImodules[0]); each screen's panels are under it.
	public static GameObject UIRoot;

	// The screens that the code changes to; each gets its UIObject in UIManager.m_UIList.
	static readonly eSCENETYPE[] Screens =
	{
		eSCENETYPE.TITLE, eSCENETYPE.REGIS, eSCENETYPE.REGISTION, eSCENETYPE.TUTORIAL, eSCENETYPE.CREATEMODESELECT,
		eSCENETYPE.CREATE, eSCENETYPE.ACTION, eSCENETYPE.ACTIONPARTSSET, eSCENETYPE.ACTIONPARTSPANEL,
		eSCENETYPE.EDITACTIONPARTS, eSCENETYPE.DEMOWORLD, eSCENETYPE.NAME_NEW, eSCENETYPE.NAMEEDIT, eSCENETYPE.MYPAGE,
		eSCENETYPE.WORLD, eSCENETYPE.WORLDMAP, eSCENETYPE.RECMOBILITY, eSCENETYPE.MINIGAME_Info, eSCENETYPE.MINIGAME_PLAY,
		eSCENETYPE.BILMO_RADER, eSCENETYPE.MOBILITY_DNA, eSCENETYPE.MOBILITY_COMPONENT, eSCENETYPE.MOBILITY_DELEETE,
		eSCENETYPE.NEWS, eSCENETYPE.NEWSDETAIL, eSCENETYPE.OTHER, eSCENETYPE.PRIVACY, eSCENETYPE.LICENCES,
		eSCENETYPE.CONTACT, eSCENETYPE.ABOUT,
	};

	static void BuildMain()
	{
		s_Roots.Clear();
		BuildManagers();
		BuildCameras();
		BuildWorld();
		BuildUI();
		BuildTitle();
		BuildOther();
		BuildRegis();
		BuildMyPage();
		BuildCreate();
		BuildWorldScreens();
		BuildMiniGames();
		BuildActionParts();
		BuildRader();
		BuildTutorial();
		BuildDebug();
		foreach (GameObject root in s_Roots)
		{
			root.SetActive(true);
		}
	}

	// The managers, in the order that their Start messages need: the sheets before the texts read
	// from them, GameManager before the title animation whose switch it sets.
	static void BuildManagers()
	{
		var game = Root("GameManager").AddComponent<GameManager>();
		game.DebugLogON = true;
		game.TitleAnimation = true;
		game.CameraFollow = true;

		Root("EventSystem").AddComponent<EventSystem>();

		var localize = Root("LocalizeManager").AddComponent<LocalizeManager>();
		localize.DefaultSheet = Resources.Load<DefaultCode>("Localization/DefaultCode");
		localize.CountrySheet = Resources.Load<CountryCode>("Localization/CountryCode");
		localize.LanguageSheet = Resources.Load<Language>("Localization/Language");

		Root("SceneManager").AddComponent<SceneManager>();

		var api = Root("APIManager");
		foreach (Type t in new[] { typeof(APIManager), typeof(WWWManager), typeof(ApiUserManager), typeof(ApiMobilityManager),
			typeof(ApiModuleManager), typeof(ApiModuleMotionManager), typeof(ApiPrizedManager), typeof(ApiChampionManager),
			typeof(ApiContactManager), typeof(ApiDnaManager), typeof(ApiEventManager), typeof(ApiNearmobManager),
			typeof(ApiNoticeManager), typeof(ApiRaderManager), typeof(ApiReactionManager), typeof(ApiTokenManager) })
		{
			api.AddComponent(t);
		}
		Root("AnalyticsManager").AddComponent<AnalyticsManager>().googleAnalytics = Root("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();

		var audio = Root("AudioManager");
		audio.AddComponent<AudioManager>().MainAudio = audio.AddComponent<AudioSource>();

		var lights = Root("LightManager");
		var lightList = new List<lightObj>();
		for (eLIGHTTYPE type = 0; type < eLIGHTTYPE.MAX; type++)
		{
			lightList.Add(new lightObj { type = type, light = Child3D(lights, type + "Light").AddComponent<Light>() });
			lightList[lightList.Count - 1].light.shadows = LightShadows.Hard;
		}
		lights.AddComponent<LightManager>().LightList = lightList.ToArray();

		Root("InputManager").AddComponent<InputManager>();
		Root("RayManager").AddComponent<RayManager>();
		Root("AIMode").AddComponent<AIMode>();
		Root("MobilmoManager").AddComponent<MobilmoManager>();
		Root("PlayerMobilmoManager").AddComponent<PlayerMobilmoManager>();
		Root("RecordingManager").AddComponent<RecordingManager>();
		Root("MotionManager").AddComponent<MotionManager>();
		Root("PrizedManager").AddComponent<PrizedManager>();

		var miniGame = Root("MiniGameManager");
		miniGame.AddComponent<MiniGameManager>();
		miniGame.AddComponent<TimeAttack>().enabled = false;
		miniGame.AddComponent<CarryingBall>().enabled = false;
		miniGame.AddComponent<FruitsSlider>().enabled = false;

		Root("ActionManager").AddComponent<ActionManager>();
		Root("ModuleManager").AddComponent<ModuleManager>();
		var create = Root("CreateManager");
		create.AddComponent<CreateManager>().MobilityPhysicMaterial = Resources.Load<PhysicMaterial>("PhysicMaterials/MobilityPhysic");
		create.AddComponent<RotationController>();
		// The parts' palette: a colour id is its index (the stored data uses ids 0 to 7).
		create.AddComponent<ColorManager>().ColorRGBA = new[]
		{
			Color.white, new Color(0.9f, 0.2f, 0.2f), new Color(1f, 0.55f, 0.1f), new Color(1f, 0.85f, 0.1f),
			new Color(0.3f, 0.8f, 0.3f), new Color(0.2f, 0.8f, 0.9f), new Color(0.2f, 0.4f, 0.9f), new Color(0.6f, 0.3f, 0.8f),
		};
		create.AddComponent<DoubleTapPartsScaling>();
		Root("SliderMaster").AddComponent<SliderMaster>().ConfigPanels = new ConfigPanel[0];

		Root("MyPageManager").AddComponent<MyPageManager>();
		Root("TutorialManager").AddComponent<TutorialManager>();
		Root("LoadAssetBundle").AddComponent<LoadAssetBundle>();
	}

	// The camera rig: the main camera under the centre it turns about, the title's camera with its blur.
	static void BuildCameras()
	{
		var rig = Root("CameraManager");
		var cameras = rig.AddComponent<CameraManager>();
		foreach (Type t in new[] { typeof(CameraFollow), typeof(CameraZoom), typeof(CameraRotater), typeof(CameraEffect),
			typeof(SubCameraHandler), typeof(CameraSettings), typeof(CameraAreaMonitor) })
		{
			rig.AddComponent(t);
		}
		Find<GameManager>().m_CameraFollow = rig.GetComponent<CameraFollow>();

		var main = Child3D(Child3D(rig, "MobilmoCenter"), "Main Camera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		main.AddComponent<Blur>();
		Player.SetField(main.AddComponent<FSEffect>(), "colorGradingMaterial", new Material());

		var start = Child3D(rig, "StartCamera");
		cameras.StartCamera = start.AddComponent<Camera>();
		start.AddComponent<Blur>();
		start.AddComponent<BlurFilter>();
		cameras.MiniWorldCamera = Child3D(rig, "MiniWorldCamera").AddComponent<Camera>();
		cameras.WorldMapCamera = Child3D(rig, "WorldMapCamera").AddComponent<Camera>();
		cameras.MobilityCamera = Child3D(rig, "MobilityCamera").AddComponent<Camera>();
		// 10 before the mobility area and 1 below it: the action-set screen's copy of the vehicle,
		// 1.5 above the area, shows above the screen's lists.
		cameras.MobilityCamera.transform.localPosition = new Vector3(0f, -1f, -10f);
	}

	// The world's planet with its map, its teleport points (one an area), and the title's small planet.
	static void BuildWorld()
	{
		var world = Root("WorldManager").AddComponent<WorldManager>();
		var planet = Root("Planet");
		// The planet's scenery, which GameManager's debug switch hides.
		Player.SetField(Find<GameManager>(), "m_bgObj", new[] { Child3D(planet, "PlanetMap").AddComponent<MeshRenderer>() });
		world.m_Planet = planet.transform;
		world.AreaParentObject = new AreaParentObject[0];

		var teleporters = new Transform[9];
		for (int i = 0; i < teleporters.Length; i++)
		{
			teleporters[i] = Child3D(planet, "Teleporter" + i).transform;
			// 10 below its area's ground, 10 off the equator (a saved start with a coordinate 0 is not
			// kept): the respawn lifts the vehicle 11, so it stands just above the ground.
			teleporters[i].position = AreaDirection(i) * (PlanetRadius - 10f) + Vector3.up * 10f;
		}
		Root("TeleportManager").AddComponent<TeleportManager>().Teleporters = teleporters;
		Root("WorldMapManager").AddComponent<WorldMapManager>();

		var titlePlanet = Root("TitleMiniPlanet");
		titlePlanet.layer = 11;
		titlePlanet.transform.localPosition = new Vector3(0f, 0f, 20f);
		titlePlanet.transform.localScale = Vector3.one * 0.5f;
		Child3D(titlePlanet, "Glow");
		var rotating = Child3D(titlePlanet, "Planet");
		rotating.AddComponent<MiniPlanetRotator>().MiniPlanet = rotating;
		world.TitleMiniPlanet = titlePlanet.transform;
	}

	// The UI canvas with the UIManager, its panel list, and the objects that managers read as they start.
	static void BuildUI()
	{
		UIRoot = Root("UI", true);
		UIRoot.AddComponent<Canvas>();
		UIRoot.AddComponent<GraphicRaycaster>();
		var ui = UIRoot.AddComponent<UIManager>();
		ui.UImodules.Add(UIRoot.transform);
		// The loading overlay, outside the canvas that SetLoading hides.
		ui.LoadingUI = new GameObject("Loading", typeof(RectTransform));
		ui.LoadingUI.SetActive(false);
		foreach (eSCENETYPE screen in Screens)
		{
			ui.m_UIList.Add(new UIObject { SceneType = screen, isDefault = screen == eSCENETYPE.TITLE });
		}

		Find<SceneManager>().fpsText = UIText(UIRoot, "FPS");

		var tutorial = Panel("Tutorial", eSCENETYPE.TUTORIAL);
		var talkPanel = Child(tutorial, "TalkPanel");
		var tutorials = Find<TutorialManager>();
		tutorials.TalkPanelObj = talkPanel;
		tutorials.TalkText = UIText(talkPanel, "TalkText");
		talkPanel.AddComponent<TalkPanel>().CanvasGroup = talkPanel.AddComponent<CanvasGroup>();
		tutorials.TalkText.gameObject.AddComponent<TalkTextFader>();

		var createPanel = Panel("Create", eSCENETYPE.CREATE);
		var creates = Find<CreateManager>();
		creates.Mobilmo = Child(createPanel, "Mobilmo");
		creates.Mobilmo.AddComponent<MobilmoPanel>();
		creates.Mobilmo.AddComponent<MobilimoPartsConect>();
		creates.Module = Child(createPanel, "Module");
		creates.Module.AddComponent<ModulePanel>();
		creates.Module.AddComponent<ModulePartsConect>();

		var actionPanel = Panel("Action", eSCENETYPE.ACTION);
		var actions = Find<ActionManager>();
		actions.NonActionSetBackground = Child(actionPanel, "NonActionSetBackground");
		actions.Poses = new Pose[4];
		for (int i = 0; i < 4; i++)
		{
			var pose = Child(actionPanel, "Pose" + i).AddComponent<Pose>();
			pose.Button = UIButton(pose.gameObject, "Button", null);
			pose.Frame = UIImage(pose.gameObject, "Frame");
			pose.Image = Child(pose.gameObject, "Image").AddComponent<RawImage>();
			pose.Delete = UIButton(pose.gameObject, "Delete", null).gameObject;
			pose.Plus = UIButton(pose.gameObject, "Plus", null);
			pose.PlusImage = pose.Plus.GetComponent<Image>();
			actions.Poses[i] = pose;
		}

		var worldPanel = Panel("World", eSCENETYPE.WORLD);
		var recording = Find<RecordingManager>();
		recording.Recording = Child(worldPanel, "Recording").AddComponent<CanvasGroup>();
		recording.RecordGuage = UIImage(recording.Recording.gameObject, "RecordGuage");
	}

	// The debug panel of GameManager's switches: the four friction choices, and a toggle, on, for
	// each of the others (the lights start with their shadows). It shows with the world's screens,
	// where the switches have the vehicle in play.
	static void BuildDebug()
	{
		var game = Find<GameManager>();
		var panel = Panel("Debug", eSCENETYPE.WORLD, eSCENETYPE.WORLDMAP, eSCENETYPE.RECMOBILITY, eSCENETYPE.MINIGAME_Info, eSCENETYPE.MINIGAME_PLAY);
		for (int i = 0; i < 4; i++)
		{
			int type = i;
			UIButton(panel, "Friction" + i, () => game.FrictionTypeChanged(type));
		}
		var switches = new Dictionary<string, UnityAction<bool>> { { "Shadow", game.ShadowOn }, { "Light", game.LightOn },
			{ "RenderBG", game.RenderBGOn }, { "RenderNPC", game.RenderNPCOn }, { "Physic", game.PhysicOn } };
		foreach (var pair in switches)
		{
			var toggle = UIImage(panel, pair.Key).gameObject.AddComponent<Toggle>();
			toggle.isOn = true;
			toggle.onValueChanged.AddListener(pair.Value);
		}
	}

	// A root object of the scene, inactive until the scene wakes; a UI one has a RectTransform.
	static GameObject Root(string name, bool ui = false)
	{
		var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.SetActive(false);
		s_Roots.Add(go);
		return go;
	}

	// A scene object under parent.
	static GameObject Child3D(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	// The first component of that type in the scene built so far, inactive objects included.
	public static T Find<T>() where T : Component
	{
		foreach (GameObject root in s_Roots)
		{
			T found = root.GetComponentInChildren<T>(true);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	// A screen's panel under the UI root, off until its screens show it.
	public static GameObject Panel(string name, params eSCENETYPE[] screens)
	{
		return Panel<UIPanel>(name, screens).gameObject;
	}

	// The same, with a panel component of its own kind (NewsPanel, ...).
	public static T Panel<T>(string name, params eSCENETYPE[] screens) where T : UIPanel
	{
		var go = Child(UIRoot, name);
		go.SetActive(false);
		var panel = go.AddComponent<T>();
		foreach (eSCENETYPE screen in screens)
		{
			UIRoot.GetComponent<UIManager>().m_UIList.Find(o => o.SceneType == screen).objs.Add(panel);
		}
		return panel;
	}

	public static Image UIImage(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<Image>();
	}

	public static Text UIText(GameObject parent, string name, string text = "")
	{
		var label = Child(parent, name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	// A button with its image (what a finger hits) and its click handler.
	public static Button UIButton(GameObject parent, string name, UnityAction onClick)
	{
		var button = UIImage(parent, name).gameObject.AddComponent<Button>();
		if (onClick != null)
		{
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	// An EventTrigger entry on the object that calls handler.
	public static EventTrigger Hook(GameObject go, UnityAction handler, EventTriggerType type = EventTriggerType.PointerClick)
	{
		var trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
		var entry = new EventTrigger.Entry { eventID = type };
		entry.callback.AddListener(data => handler());
		trigger.triggers.Add(entry);
		return trigger;
	}
}
