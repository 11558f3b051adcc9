using System.Collections.Generic;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// The mini-games: their three characters on the planet (time attack and carrying the ball on the
// donut plain, the fruits slider on the iceberg) with their courses; the info screen with the
// champion list, the play screen with its countdown, timer, score, gauge and result popups; and the
// medal popup.
public static partial class GameStart
{
	static void BuildMiniGames()
	{
		var manager = Find<MiniGameManager>();
		var prefabs = Child3D(manager.gameObject, "Prefabs");
		prefabs.SetActive(false);
		var pointOff = Resources.Load<Sprite>("MiniGame/PointOff");
		var pointOn = Resources.Load<Sprite>("MiniGame/PointOn");
		// The small planet's camera is blurred too while the info screen shows.
		Find<CameraManager>().MiniWorldCamera.gameObject.AddComponent<Blur>();

		// The info screen: the game's caption and lead, the champion list (ApiChampionManager puts an
		// entry with its rebuilt vehicle there for each champion), the challenge and back buttons.
		var info = Panel("MiniGameInfo", eSCENETYPE.MINIGAME_Info).AddComponent<MiniGameInfoContents>();
		manager.Text_GameTitle = UIText(info.gameObject, "Title");
		manager.Text_GameDescription = UIText(info.gameObject, "Description");
		var champions = Find<ApiChampionManager>();
		Player.SetField(champions, "contentRanking", Child(Child(info.gameObject, "Champions"), "Content").transform);
		var entry = Child(prefabs, "ChampionEntry").AddComponent<MiniGameChampionsData>();
		UIImage(entry.gameObject, "Frame");
		UIImage(entry.gameObject, "Line");
		entry.rankNum = UIText(entry.gameObject, "RankNum");
		entry.time = UIText(entry.gameObject, "Time");
		entry.mobilityName = UIText(entry.gameObject, "MobilityName");
		entry.userName = UIText(entry.gameObject, "UserName");
		entry.prizedImg = UIImage(entry.gameObject, "PrizedImg");
		Player.SetField(champions, "_mobilityPrefab", entry.gameObject);
		UIButton(info.gameObject, "ChallengeButton", info.OnChallengeToMiniGame);
		UIButton(info.gameObject, "BackButton", info.OnStopToMiniGame);

		// The play screen: the timer or the score, the give-up button, the checkpoints' and balls'
		// marks, the fruits gauge (three levels under what it shows) and jump button, the countdown
		// whose clip starts play at its end, the clear and game-over popups.
		var play = Panel("MiniGamePlay", eSCENETYPE.MINIGAME_PLAY).AddComponent<MiniGamePlayContents>();
		manager.playContents = play;
		play.Time = Child(play.gameObject, "Time");
		play.TimeSecondsText = UIText(play.Time, "Seconds", "00");
		play.TimeMilliSecondsText = UIText(play.Time, "MilliSeconds", "00");
		play.Score = Child(play.gameObject, "Score");
		play.ScoreText = UIText(play.Score, "ScoreText", "000000");
		UIButton(play.gameObject, "RetireButton", play.OnRetireToMiniGame);
		var marks = Child(play.gameObject, "Marks");

		var fruits = manager.GetComponent<FruitsSlider>();
		var gauge = Child(play.gameObject, "Gauge");
		gauge.SetActive(false);
		fruits.JumpGuage = UIImage(Child(Child(gauge, "Frame"), "Mask"), "JumpGuage");
		fruits.JumpGuage.fillAmount = 0f;
		fruits.JumpButtonUI = UIButton(play.gameObject, "JumpButton", fruits.OnJumpButton).gameObject;
		fruits.JumpButtonUI.SetActive(false);

		var countdown = Child(play.gameObject, "Countdown");
		countdown.AddComponent<MinigameCount>();
		var clip = new AnimationClip { legacy = true, name = "Countdown" };
		foreach (string axis in new[] { "x", "y" })
		{
			clip.SetCurve("", typeof(Transform), "localScale." + axis, new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 0.6f), new Keyframe(1f, 1f),
				new Keyframe(1.5f, 0.6f), new Keyframe(2f, 1f), new Keyframe(2.5f, 0.6f), new Keyframe(3f, 1f)));
		}
		clip.AddEvent(new AnimationEvent { time = 3f, functionName = "OnChallengeStart" });
		countdown.AddComponent<Animation>().clip = clip;

		manager.ClearPannel = Child(play.gameObject, "ClearPannel");
		manager.ClearPannel.SetActive(false);
		manager.ResultChallengerValue = UIText(manager.ClearPannel, "ChallengerValue");
		manager.ResultChampionValue = UIText(manager.ClearPannel, "ChampionValue");
		UIButton(manager.ClearPannel, "OkButton", play.OnClearToMiniGame);
		manager.GameOverPannel = Child(play.gameObject, "GameOverPannel");
		manager.GameOverPannel.SetActive(false);
		manager.GameOverText = UIText(manager.GameOverPannel, "GameOverText");
		UIButton(manager.GameOverPannel, "OkButton", play.OnOverToMiniGame);

		var world = Find<WorldManager>();
		var donuts = world.AreaParentObject[0].ParentObject.transform;
		var iceberg = world.AreaParentObject[2].ParentObject.transform;

		// Time attack: three checkpoints ahead of the start, each a spinning sprite that a part of
		// the player's vehicle passes through.
		var timeAttack = manager.GetComponent<TimeAttack>();
		var point = Child3D(prefabs, "CheckPoint");
		point.AddComponent<SpriteRenderer>();
		var pointTrigger = point.AddComponent<SphereCollider>();
		pointTrigger.isTrigger = true;
		pointTrigger.radius = 4f;
		point.AddComponent<TimeAttackPoint>();
		timeAttack.PointObj = point;
		timeAttack.CheckObjParent = marks;
		timeAttack.PointImage = pointOff;
		timeAttack.CheckUIOn = pointOn;
		timeAttack.CheckObjOn = pointOn;
		var timeChara = MiniGameChara(donuts, "TimeAttackChara", new Vector3(30f, 0f, 0f), MINIGAME.TIMEATTACK, LocalizeKey.W080_TimeAttack_Caption, LocalizeKey.W080_TimeAttack_Lead);
		timeChara.GameStartobj = OnArea(Child3D(timeChara.gameObject, "GameStart"), donuts, new Vector3(30f, 2f, 20f)).transform;
		timeChara.tagetPos = new List<Vector3> { AreaPoint(donuts, new Vector3(30f, 3f, 40f)), AreaPoint(donuts, new Vector3(30f, 3f, 60f)), AreaPoint(donuts, new Vector3(30f, 3f, 80f)) };

		// Carrying the ball: three candy balls (each with its floating mark, whose child spins) to
		// push into the goal; the goal's frog, its trigger and particles, and the finish animation.
		var carrying = manager.GetComponent<CarryingBall>();
		var ball = Child3D(prefabs, "CandyBall");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<CandyBall>();
		var flag = Child3D(ball, "CheckFlag");
		flag.SetActive(false);
		Child3D(flag, "Arrow");
		carrying.createBall = ball;
		carrying.CheckObjParent = marks;
		carrying.NoPointImage = pointOff;
		carrying.GetPointImage = pointOn;
		var ballChara = MiniGameChara(donuts, "CarryingBallChara", new Vector3(-30f, 0f, 0f), MINIGAME.CARRYINGBALL, LocalizeKey.W080_CarryingBall_Caption, LocalizeKey.W080_CarryingBall_Lead);
		ballChara.GameStartobj = OnArea(Child3D(ballChara.gameObject, "GameStart"), donuts, new Vector3(-30f, 2f, 20f)).transform;
		carrying.placeData = new List<PlaceData> { new PlaceData { level = 0, ballPosition = new List<Vector3> {
			AreaPoint(donuts, new Vector3(-30f, 1f, 35f)), AreaPoint(donuts, new Vector3(-36f, 1f, 45f)), AreaPoint(donuts, new Vector3(-24f, 1f, 55f)) } } };
		var goal = OnArea(Child3D(donuts.gameObject, "Goal"), donuts, new Vector3(-30f, 3f, 80f));
		goal.SetActive(false);
		var goalTrigger = goal.AddComponent<SphereCollider>();
		goalTrigger.isTrigger = true;
		goalTrigger.radius = 4f;
		goal.AddComponent<CarryingBallPoint>();
		carrying.GoalCheckObj = goal.transform;
		carrying.GoalParticle = new[] { goal.AddComponent<ParticleSystem>() };
		carrying.FinishAnimator = Child(play.gameObject, "Finish").AddComponent<Animator>();
		carrying.FinishAnimator.enabled = false;

		// The fruits slider: a raised ice slide that pushes the vehicle toward its target, and at its
		// end the jump area; the jump's length is measured from where the vehicle left the slide.
		var fruitsChara = MiniGameChara(iceberg, "FruitsSliderChara", new Vector3(0f, 0f, -70f), MINIGAME.FRUITSSLIDER, LocalizeKey.W080_FruitsSlider_Caption, LocalizeKey.W080_FruitsSlider_Lead);
		fruitsChara.GameStartobj = OnArea(Child3D(fruitsChara.gameObject, "GameStart"), iceberg, new Vector3(0f, 12f, -45f)).transform;
		var slide = OnArea(Child3D(iceberg.gameObject, "IceSlider"), iceberg, new Vector3(0f, 5f, -25f));
		slide.AddComponent<BoxCollider>().size = new Vector3(12f, 10f, 50f);
		slide.AddComponent<IceSliderSlip>().SliderTarget = OnArea(Child3D(iceberg.gameObject, "SliderTarget"), iceberg, new Vector3(0f, 12f, 20f)).transform;
		fruits.JumpArea = OnArea(Child3D(iceberg.gameObject, "JumpArea"), iceberg, new Vector3(0f, 13f, 2f));
		fruits.JumpArea.SetActive(false);
		var jumpTrigger = fruits.JumpArea.AddComponent<BoxCollider>();
		jumpTrigger.isTrigger = true;
		jumpTrigger.size = new Vector3(12f, 6f, 6f);
		fruits.JumpArea.AddComponent<FruitsJumpArea>();

		// The medal popup that PrizedManager shows for each medal in its queue: the medal, its
		// title, the turning gear behind, and the button that closes it.
		var prized = Child(UIRoot, "Prized");
		prized.SetActive(false);
		var popup = prized.AddComponent<Prized>();
		popup.Background = UIImage(prized, "Background");
		popup.PrizeImage = UIImage(prized, "PrizeImage");
		popup.PrizedText = UIText(prized, "PrizedText");
		popup.RotateSpeed = 0.5f;
		UIButton(prized, "CloseButton", popup.HidePrized);
		UIRoot.GetComponent<UIManager>().prized = popup;
	}

	// A mini-game's character, standing on its area's ground at local (ground's frame): what a tap
	// on the world finds by its tag.
	static MiniGameChara MiniGameChara(Transform area, string name, Vector3 local, MINIGAME type, LocalizeKey caption, LocalizeKey lead)
	{
		var go = OnArea(Child3D(area.gameObject, name), area, local + new Vector3(0f, 3f, 0f));
		go.tag = "MiniGameChara";
		go.AddComponent<CapsuleCollider>().height = 6f;
		var chara = go.AddComponent<MiniGameChara>();
		chara.MiniGameType = type;
		chara.CaptionKey.Value = caption;
		chara.LeadKey.Value = lead;
		return chara;
	}

	// The point at local (x across, y above the top, z along) of the area's ground slab.
	static Vector3 AreaPoint(Transform area, Vector3 local)
	{
		return area.GetChild(0).TransformPoint(local + new Vector3(0f, 20f, 0f));
	}

	// Puts go there, turned as the ground is (up away from the planet, forward along z).
	static GameObject OnArea(GameObject go, Transform area, Vector3 local)
	{
		go.transform.position = AreaPoint(area, local);
		go.transform.rotation = area.GetChild(0).rotation;
		return go;
	}
}
