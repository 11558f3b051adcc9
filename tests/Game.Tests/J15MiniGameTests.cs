using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // J15 mini-games and champions, J16 medals: from a character on the planet to the info screen
    // with the champions, the countdown, play, the posted result and the medal it brings; and the
    // scoring rules of each game and the medal rules.
    public class MiniGameTests
    {
        static MiniGameManager Games { get { return MiniGameManager.Instance; } }
        static GameObject Vehicle { get { return SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj; } }

        static string Key(int vehicleId) { return PlayerPrefs.GetString("Key" + vehicleId); }

        // The first start downloads the bundles; the server then holds my vehicle (a cube, no
        // actions), with FUNNY reactions from that many players; the second start logs me in and
        // My Page's world button takes the vehicle onto the planet.
        static GameServer.Store.Vehicle EnterWorld(GameHarness game, int funny = 0, bool world = true)
        {
            game.Run("wait 10");
            var store = game.Server.Store;
            var me = AddUser(store, "Taro", "taro-device");
            var body = JsonNode.Parse("{\"name\":\"Racer\",\"corePartsName\":\"partsCube\",\"corePartsColor\":1,\"corePartsScaleX\":1,\"corePartsScaleY\":1,"
                + "\"corePartsScaleZ\":1,\"parentId\":0,\"childPartsList\":[]}").AsObject();
            var mine = AddVehicle(store, me.Id, body);
            for (int i = 0; i < funny; i++) mine.Reactions[1000 + i] = new HashSet<string> { "FUNNY" };
            me.MainMobilityId = mine.Id;
            OnDevice(me);
            game.Restart("wait 10", TapStart, "wait 2");
            if (world) game.Run("tap UI/MyPage/WorldButton", "wait 2");
            Assert.Equal(world ? eSCENETYPE.WORLD : eSCENETYPE.MYPAGE, Scene);
            return mine;
        }

        // Drives to 8 short of the character, the camera settling behind, and touches it.
        static void TapCharacter(GameHarness game, string name)
        {
            var chara = GameObject.Find(name).transform;
            for (int i = 0; i < 2; i++) MoveTo(game, chara.position - CameraManager.Instance.CameraParent.forward * 8f, "wait 2");
            Vector3 p = Camera.main.WorldToScreenPoint(chara.position);
            game.Run(FormattableString.Invariant($"touch {p.x} {p.y}"), "wait 1");
        }

        // From the info screen: the challenge, then the countdown's three seconds.
        static void Challenge(GameHarness game)
        {
            game.Run("tap UI/MiniGameInfo/ChallengeButton", "frames 2");
            Assert.Equal(eSCENETYPE.MINIGAME_PLAY, Scene);
            Assert.False(Games.m_bIsGamePlay);
            game.Run("wait 3");
            Assert.True(Games.m_bIsGamePlay);
        }

        // The vehicle carried there by the player's move.
        static void MoveTo(GameHarness game, Vector3 position, string wait = "frames 3")
        {
            game.Run(FormattableString.Invariant($"move Planet/Mobilmo {position.x},{position.y},{position.z}"), wait);
        }

        static string[] Marks()
        {
            return Player.FindPath("UI/MiniGamePlay/Marks").GetComponentsInChildren<Image>().Select(i => i.sprite == null ? "" : i.sprite.name).ToArray();
        }

        [Fact]
        public void TimeAttackPostsItsTimeAndTheChampionsShowIt()
        {
            using (var game = new GameHarness())
            {
                var mine = EnterWorld(game);
                var store = game.Server.Store;
                TapCharacter(game, "Planet/Area1/TimeAttackChara");
                Assert.Equal(eSCENETYPE.MINIGAME_Info, Scene);
                Assert.Equal(Localized(Localization.LocalizeKey.W080_TimeAttack_Caption), Shown("UI/MiniGameInfo/Title"));
                Assert.Equal(Localized(Localization.LocalizeKey.W080_TimeAttack_Lead), Shown("UI/MiniGameInfo/Description"));
                Assert.Empty(Games.GetComponent<TimeAttack>().CheckPointList);

                Challenge(game);
                var start = Games.gameChara.GameStartobj;
                Assert.Equal(start.position, Vehicle.transform.position);
                var points = Games.GetComponent<TimeAttack>().CheckPointList.ToArray();
                Assert.Equal(3, points.Length);
                Assert.Equal(new[] { "PointOff", "PointOff", "PointOff" }, Marks());
                MoveTo(game, points[0].transform.position, "wait 0.5");
                Assert.Equal(new[] { "PointOn", "PointOff", "PointOff" }, Marks());
                MoveTo(game, points[1].transform.position, "wait 0.5");
                Assert.True(Games.m_bIsGamePlay);
                Assert.False(Games.ClearPannel.activeSelf);
                MoveTo(game, points[2].transform.position);
                Assert.False(Games.m_bIsGamePlay);
                Assert.True(Games.ClearPannel.activeSelf);
                string shown = Shown("UI/MiniGamePlay/Time/Seconds") + "." + Shown("UI/MiniGamePlay/Time/MilliSeconds");
                float time = Mathf.Floor(float.Parse(shown, System.Globalization.CultureInfo.InvariantCulture) * 10) / 10;
                Assert.InRange(time, 1f, 1.2f);
                Assert.Equal("\n" + time, Shown("UI/MiniGamePlay/ClearPannel/ChallengerValue"));
                var result = Assert.Single(store.Results);
                Assert.Equal(new object[] { mine.Id, 1, (float)time, 0.0 }, new object[] { result.MobilityId, result.EventId, (float)result.Time, result.Score });

                // The reply names the championship medal: kept for the vehicle and posted; the popup
                // shows it after the ornament medal that entering the world gave.
                Assert.Equal(new[] { 49, 10 }, PlayerPrefsUtility.LoadList<int>("Key" + mine.Id));
                Assert.Contains(10, mine.Prizes);
                game.Run("tap UI/Prized/CloseButton", "frames 2");
                Assert.Equal(Localized(Localization.LocalizeKey.P000_ID_04), Shown("UI/Prized/PrizedText"));
                Assert.True(Player.FindPath("UI/Prized").activeSelf);

                game.Run("tap UI/MiniGamePlay/ClearPannel/OkButton", "wait 1");
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                Assert.Empty(Games.GetComponent<TimeAttack>().CheckPointList);

                // Again: the champion list from GET champion/1 holds my run; the new game starts
                // clean; giving up asks first and posts nothing, and the champion value goes with the list.
                TapCharacter(game, "Planet/Area1/TimeAttackChara");
                Assert.Equal(eSCENETYPE.MINIGAME_Info, Scene);
                var entry = Assert.Single(Player.FindPath("UI/MiniGameInfo/Champions/Content").GetComponentsInChildren<MiniGameChampionsData>());
                Assert.Equal("No.1", entry.rankNum.text);
                Assert.Equal(time.ToString("0.0"), entry.time.text);
                Assert.Equal("Racer", entry.mobilityName.text);
                Assert.Equal("Taro", entry.userName.text);
                Assert.Equal(mine.Id, entry.mobilityId);
                Assert.Equal(time.ToString("0.0"), Shown("UI/MiniGamePlay/ClearPannel/ChampionValue"));

                Challenge(game);
                Assert.Equal(3, Games.GetComponent<TimeAttack>().CheckPointList.Count);
                Assert.Equal(new[] { "PointOff", "PointOff", "PointOff" }, Marks());
                Assert.Equal("00", Shown("UI/MiniGamePlay/Time/Seconds"));
                game.Run("tap UI/MiniGamePlay/RetireButton", "frames 2");
                Assert.Equal(Localized(Localization.LocalizeKey.D000_MiniGame_End_Caption_Confirm), Shown("UI/Dialog/Panel/Title"));
                game.Run("tap UI/Dialog/Panel/Ok", "frames 2");
                Assert.True(Games.GameOverPannel.activeSelf);
                Assert.Equal(Localized(Localization.LocalizeKey.W080_Giveup), Shown("UI/MiniGamePlay/GameOverPannel/GameOverText"));
                game.Run("tap UI/MiniGamePlay/GameOverPannel/OkButton", "wait 1");
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                Assert.Single(store.Results);
                Assert.Equal("", Shown("UI/MiniGamePlay/ClearPannel/ChampionValue"));
            }
        }

        [Fact]
        public void TimeAttackRules()
        {
            using (var game = new GameHarness())
            {
                EnterWorld(game);
                TapCharacter(game, "Planet/Area1/TimeAttackChara");
                game.Run("tap UI/MiniGameInfo/ChallengeButton", "wait 2.5");
                Assert.Equal("0000", Shown("UI/MiniGamePlay/Time/Seconds") + Shown("UI/MiniGamePlay/Time/MilliSeconds"));
                Assert.False(Games.m_bIsGamePlay);
                // On a device that writes a decimal comma.
                var culture = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
                game.Run("wait 0.6");
                Assert.True(Games.m_bIsGamePlay);

                // A point counts once: passing the first twice leaves the others to pass.
                var points = Games.GetComponent<TimeAttack>().CheckPointList.ToArray();
                var start = Vehicle.transform.position;
                MoveTo(game, points[0].transform.position);
                MoveTo(game, start);
                MoveTo(game, points[0].transform.position, "wait 1");
                Assert.Equal(new[] { "PointOn", "PointOff", "PointOff" }, Marks());
                Assert.True(Games.m_bIsGamePlay);
                Assert.Equal("01", Shown("UI/MiniGamePlay/Time/Seconds"));
                Assert.Equal(2, Shown("UI/MiniGamePlay/Time/MilliSeconds").Length);
                CultureInfo.CurrentCulture = culture;

                // Touching another area's ground ends the game; nothing is posted.
                var other = GameObject.Find("Planet/Area2/Lv_P_P_top").transform;
                MoveTo(game, other.TransformPoint(new Vector3(0f, 20.3f, 0f)));
                Assert.False(Games.m_bIsGamePlay);
                Assert.True(Games.GameOverPannel.activeSelf);
                Assert.Equal(Localized(Localization.LocalizeKey.W080_Area), Shown("UI/MiniGamePlay/GameOverPannel/GameOverText"));
                game.Run("tap UI/MiniGamePlay/GameOverPannel/OkButton", "wait 1");
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                Assert.Empty(game.Server.Store.Results);
            }
        }

        [Fact]
        public void CarryingBallRules()
        {
            using (var game = new GameHarness())
            {
                EnterWorld(game);
                var store = game.Server.Store;
                var carrying = Games.GetComponent<CarryingBall>();
                var goal = carrying.GoalCheckObj;
                Assert.False(goal.gameObject.activeSelf);
                for (int round = 1; round <= 2; round++)
                {
                    // Each ball in the goal lights the next mark; the last one clears the game,
                    // whose time (to the tenth below) is posted as event 2.
                    TapCharacter(game, "Planet/Area1/CarryingBallChara");
                    Challenge(game);
                    Assert.True(goal.gameObject.activeSelf);
                    var balls = UnityEngine.Object.FindObjectsOfType<CandyBall>();
                    Assert.Equal(3, balls.Length);
                    Assert.All(balls, b => Assert.True(b.transform.GetChild(0).gameObject.activeSelf));
                    Assert.Equal(new[] { "PointOff", "PointOff", "PointOff" }, Marks());
                    balls[0].transform.position = goal.position;
                    game.Run("wait 0.5");
                    Assert.False(balls[0]);
                    Assert.Equal(new[] { "PointOn", "PointOff", "PointOff" }, Marks());
                    balls[1].transform.position = goal.position;
                    game.Run("wait 0.5");
                    Assert.Equal(new[] { "PointOn", "PointOn", "PointOff" }, Marks());
                    Assert.True(Games.m_bIsGamePlay);
                    balls[2].transform.position = goal.position;
                    game.Run("frames 3");
                    Assert.False(Games.m_bIsGamePlay);
                    Assert.True(Games.ClearPannel.activeSelf);
                    Assert.True(carrying.FinishAnimator.enabled);
                    var result = store.Results.Last();
                    Assert.Equal(round, store.Results.Count);
                    Assert.Equal(2, result.EventId);
                    Assert.InRange(result.Time, 0.9, 1.1);
                    Assert.Equal("\n" + (float)result.Time, Shown("UI/MiniGamePlay/ClearPannel/ChallengerValue"));
                    game.Run("tap UI/MiniGamePlay/ClearPannel/OkButton", "wait 1");
                    Assert.Equal(eSCENETYPE.WORLD, Scene);
                    Assert.False(goal.gameObject.activeSelf);
                }
            }
        }

        [Fact]
        public void FruitsSliderRules()
        {
            using (var game = new GameHarness())
            {
                var mine = EnterWorld(game);
                var fruits = Games.GetComponent<FruitsSlider>();
                TapCharacter(game, "Planet/Area3/FruitsSliderChara");
                Assert.Equal(Localized(Localization.LocalizeKey.W080_FruitsSlider_Caption), Shown("UI/MiniGameInfo/Title"));
                Challenge(game);
                Assert.False(Player.FindPath("UI/MiniGamePlay/Time").activeSelf);
                Assert.True(fruits.JumpArea.activeInHierarchy);

                // The slide keeps where the vehicle is on it; the jump area slows time and shows the
                // gauge, which fills until it jumps by itself and time runs again.
                var slide = GameObject.Find("Planet/Area3/IceSlider").transform;
                MoveTo(game, slide.TransformPoint(new Vector3(0f, 5.5f, 10f)));
                Vector3 jumpPos = Vehicle.transform.position;
                Assert.Equal(jumpPos, fruits.JumpPos);
                MoveTo(game, fruits.JumpArea.transform.position);
                Assert.True(Time.timeScale < 1f);
                Assert.True(Player.FindPath("UI/MiniGamePlay/Gauge").activeSelf);
                Assert.True(fruits.JumpButtonUI.activeSelf);
                game.Run("frames 20");
                Assert.InRange(fruits.JumpGuage.fillAmount, 0.01f, 0.99f);
                game.Run("frames 100");
                Assert.True(fruits.m_bIsJump);
                Assert.Equal(1f, Time.timeScale);
                Assert.False(fruits.JumpButtonUI.activeSelf);

                // In the air the score is the distance from the slide, shown in whole units; landing
                // ends play, and three seconds later the score (to the tenth below) is posted as event 3.
                var ground = GameObject.Find("Planet/Area3/I").transform;
                Vector3 air = ground.TransformPoint(new Vector3(0f, 26f, 40f));
                MoveTo(game, air);
                float distance = Vector3.Distance(jumpPos, air);
                Assert.Equal(distance.ToString("F0").PadLeft(6, '0'), Shown("UI/MiniGamePlay/Score/ScoreText"));
                MoveTo(game, ground.TransformPoint(new Vector3(0f, 20.3f, 40f)));
                Assert.False(Games.m_bIsGamePlay);
                Assert.False(fruits.m_bIsJump);
                Assert.False(Player.FindPath("UI/MiniGamePlay/Gauge").activeSelf);
                Assert.Empty(game.Server.Store.Results);
                game.Run("wait 3");
                float score = Mathf.Floor(distance * 10) / 10;
                Assert.True(Games.ClearPannel.activeSelf);
                Assert.Equal("\n" + score, Shown("UI/MiniGamePlay/ClearPannel/ChallengerValue"));
                var result = Assert.Single(game.Server.Store.Results);
                Assert.Equal(new object[] { mine.Id, 3, 0.0, score }, new object[] { result.MobilityId, result.EventId, result.Time, (float)result.Score });
            }
        }

        // J16: ten players' FUNNY reactions give a medal on My Page, entering the world with a
        // vehicle without actions the ornament, the mini-game's first place the championship; each
        // shows in the popup in turn, is kept in PlayerPrefs and posted, and My Page counts them.
        [Fact]
        public void MedalsAreShownKeptAndCounted()
        {
            using (var game = new GameHarness())
            {
                var mine = EnterWorld(game, funny: 10, world: false);
                Assert.Equal(new[] { 19 }, PlayerPrefsUtility.LoadList<int>("Key" + mine.Id));
                Assert.Equal(new[] { 19 }, mine.Prizes);
                Assert.Equal("1", Shown("UI/MyPage/Medal"));
                Assert.True(Player.FindPath("UI/Prized").activeSelf);
                Assert.Equal(Localized(Localization.LocalizeKey.P000_ID_06), Shown("UI/Prized/PrizedText"));
                game.Run("tap UI/Prized/CloseButton", "frames 2");
                Assert.False(Player.FindPath("UI/Prized").activeSelf);

                game.Run("tap UI/MyPage/WorldButton", "wait 2");
                Assert.Equal(Localized(Localization.LocalizeKey.P000_ID_18), Shown("UI/Prized/PrizedText"));
                game.Run("tap UI/Prized/CloseButton", "frames 2");
                TapCharacter(game, "Planet/Area1/TimeAttackChara");
                Challenge(game);
                foreach (var point in Games.GetComponent<TimeAttack>().CheckPointList.ToArray()) MoveTo(game, point.transform.position);
                Assert.True(Games.ClearPannel.activeSelf);
                Assert.Equal(Localized(Localization.LocalizeKey.P000_ID_04), Shown("UI/Prized/PrizedText"));
                Assert.Equal(new[] { 19, 49, 10 }, PlayerPrefsUtility.LoadList<int>("Key" + mine.Id));
                Assert.Equal(1, PlayerPrefsUtility.LoadDict<string, int>("Key" + mine.Id + "Dic")["Challenger"]);
                Assert.Equal(new[] { 19, 49, 10 }, mine.Prizes);

                game.Run("tap UI/Prized/CloseButton", "frames 2", "tap UI/Prized/CloseButton", "frames 2");
                game.Run("tap UI/MiniGamePlay/ClearPannel/OkButton", "wait 1", "tap UI/World/MyPageButton", "wait 2");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                Assert.Equal("3", Shown("UI/MyPage/Medal"));
                Assert.False(Player.FindPath("UI/Prized").activeSelf);
            }
        }

        // The award rules, each counted for the world vehicle: challenges (37 at the 5th, 36 at the
        // 10th), event championships (10, 9, 8 in turn, then none, while the server's medal always
        // shows), backpacks from distinct senders (7 at the 10th; a sender again counts nothing),
        // and the once-only ornament; each award is queued, kept and posted (the posts in any order).
        [Fact]
        public void MedalRules()
        {
            using (var game = new GameHarness())
            {
                var mine = EnterWorld(game);
                var medals = SingletonMonoBehaviour<PrizedManager>.Instance;
                Func<List<int>> kept = () => PlayerPrefsUtility.LoadList<int>("Key" + mine.Id);
                Assert.Equal(new[] { 49 }, kept());
                medals.getOrnamentPrized();
                Assert.Equal(new[] { 49 }, kept());

                var counts = new List<int>();
                for (int i = 1; i <= 10; i++)
                {
                    medals.getChallengerPrized();
                    counts.Add(kept().Count);
                }
                Assert.Equal(new[] { 1, 1, 1, 1, 2, 2, 2, 2, 2, 3 }, counts);
                Assert.Equal(new[] { 49, 37, 36 }, kept());
                Assert.Equal(10, PlayerPrefsUtility.LoadDict<string, int>("Key" + mine.Id + "Dic")["Challenger"]);

                medals.PrizedChargeList.Clear();
                for (int i = 0; i < 4; i++) medals.getEventChampPrized(10);
                Assert.Equal(new[] { 49, 37, 36, 10, 9, 8 }, kept());
                Assert.Equal(new[] { 10, 10, 9, 10, 8, 10, 10 }, medals.PrizedChargeList);

                for (int sender = 101; sender <= 109; sender++) medals.getBackPackPrized(sender);
                medals.getBackPackPrized(101);
                Assert.Equal(new[] { 49, 37, 36, 10, 9, 8 }, kept());
                medals.getBackPackPrized(110);
                Assert.Equal(new[] { 49, 37, 36, 10, 9, 8, 7 }, kept());

                game.Run("frames 2");
                Assert.Equal(new[] { 7, 8, 9, 10, 36, 37, 49 }, mine.Prizes.OrderBy(p => p));
            }
        }
    }
}