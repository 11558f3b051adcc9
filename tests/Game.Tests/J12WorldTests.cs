/*
 * Plays the game from My Page into the world with vehicles built into the harness's server store.
 * It checks driving with levers and the turn stick, the world map's area list and teleport,
 * recording runs and replaying other players' runs, copying a replayed vehicle into the build
 * screen, and which area the vehicle counts as being in. Vehicle builds a vehicle body of action
 * parts plus one motion for each of five lever paths. EnterWorld seeds another user with a
 * recorded run and the current user with a start point, restarts the game logged in, and taps the
 * world button. Tests then act through harness commands and read the game's singletons and the
 * store.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // J12 drive in the world, J13 world map and teleport, J14 record and replays, from My Page's
    // world button; and the area rules.
    public class WorldTests
    {
        // A vehicle as the client posts it: a cube core with a wheel (default action part -4) and a
        // booster (-6) on two of its joints, both on lever A, and the other action parts given.
        static GameServer.Store.Vehicle Vehicle(GameServer.Store store, GameServer.Store.User owner, params int[] more)
        {
            var parts = new JsonArray();
            // The wheel (-4) and booster (-6) always come first, so any extra modules from more
            // take indices 2 onward.
            int[] modules = new[] { -4, -6 }.Concat(more).ToArray();
            for (int n = 0; n < modules.Length; n++)
            {
                var row = JsonNode.Parse("{\"partsType\":\"Module\",\"childPartsColor\":0,\"childPartsJointNo\":0,\"parentPartsName\":\"ChildObj0\",\"parentPartsId\":0,"
                    + "\"jointChildPartsName\":\"ChildObj0\",\"childPartsScaleX\":1,\"childPartsScaleY\":1,\"childPartsScaleZ\":1,\"moduleScaleX\":1,\"moduleScaleY\":1,\"moduleScaleZ\":1}").AsObject();
                // Each part row differs from the template only in these fields. childPartsName is
                // the index. childPartsId is three consecutive numbers: n = 0 gives "1,2,3" and n
                // = 1 gives "4,5,6". parentPartsJointNo is (n + 4) % 6: n = 0 gives 4, n = 1 gives
                // 5, n = 2 gives 0, and a seventh part would reuse joint 4.
                row["moduleId"] = modules[n];
                row["childPartsName"] = n.ToString();
                row["childPartsId"] = (3 * n + 1) + "," + (3 * n + 2) + "," + (3 * n + 3);
                row["parentPartsJointNo"] = (n + 4) % 6;
                parts.Add(row);
            }
            var body = new JObject { ["name"] = owner.Name + "'s car", ["corePartsName"] = "partsCube", ["corePartsColor"] = 1,
                ["corePartsScaleX"] = 1, ["corePartsScaleY"] = 1, ["corePartsScaleZ"] = 1, ["parentId"] = 0, ["childPartsList"] = parts };
            var v = AddVehicle(store, owner.Id, body);
            // Five motions, one for each lever path, each with a fresh motion id from the store.
            foreach (string path in new[] { "ActionA", "ActionB", "ActionX", "ActionY", "AllAction" })
            {
                // ActionA and AllAction carry two keys with values -40 and -61; the other paths
                // carry a single zero key. The lever test looks the wheel and booster up under
                // ActionA by -40 and -61.
                var poses = path == "ActionA" || path == "AllAction" ? "[{\"poseKeyTime\":1,\"poseKeyValue\":-40},{\"poseKeyTime\":2,\"poseKeyValue\":-61}]" : "[{\"poseKeyTime\":0,\"poseKeyValue\":0}]";
                v.Motions.Add(JsonNode.Parse("{\"motionId\":" + store.NewMotionId() + ",\"motionData\":[{\"poseId\":1,\"posePath\":\"" + path + "\",\"poseData\":" + poses + "}]}"));
            }
            return v;
        }

        // The first start downloads the bundles; the server then holds another player's vehicle
        // with a recorded run, and mine; the second start logs me in and My Page's world button
        // takes my vehicle onto the planet, at my start point.
        static GameServer.Store.Vehicle EnterWorld(GameHarness game, out GameServer.Store.Vehicle theirs, params string[] onMyPage)
        {
            // The first start's downloads get ten seconds before the store is seeded.
            game.Run("wait 10");
            var store = game.Server.Store;
            var other = AddUser(store, "Hanako", "Hanako-device");
            // The other player's vehicle gets one more action part beyond the wheel and booster;
            // the replay test expects that part to be new to the current user.
            theirs = Vehicle(store, other, ThreePlayers.Module(store, other.Id));
            // The run starts at (10, 42, 680) and holds two motion entries, number 1 at 0.5 s and
            // -1 at 1 s; the replay test checks both the position and the list.
            theirs.Recordings.Add(new GameServer.Store.Recording { Id = store.NewRecordingId(), UserId = other.Id, Item = JsonNode.Parse(
                "{\"recordedDate\":\"x\",\"startPointX\":10,\"startPointY\":42,\"startPointZ\":680,\"startRotateX\":90,\"startRotateY\":0,\"startRotateZ\":0,"
                + "\"motions\":[{\"motionStartTime\":0.5,\"motionNum\":1},{\"motionStartTime\":1,\"motionNum\":-1}]}").AsObject() });
            var me = AddUser(store, "Taro", "Taro-device");
            var mine = Vehicle(store, me);
            me.MainMobilityId = mine.Id;
            // Start holds the position followed by the rotation; the lever test reads its x as the
            // client does.
            me.Start = new double[] { 20, 30, 679, 0, 0, 0 };
            OnDevice(me);
            // Restart begins a new start in which the device user is logged in. The onMyPage
            // commands run on My Page before the world button is tapped.
            game.Restart("wait 10", TapStart, "wait 2");
            game.Run(onMyPage);
            game.Run("tap UI/MyPage/WorldButton", "wait 2");
            return mine;
        }

        [Fact]
        public void TheVehicleDrivesOnThePlanetWithItsLevers()
        {
            using (var game = new GameHarness())
            {
                GameServer.Store.Vehicle theirs;
                var mine = EnterWorld(game, out theirs);
                var players = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance;
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                Assert.Equal(mine.Id, players.playerMobilmo.mobilmoId);
                // The user's start point as the client reads it (x less 10), and the respawn's lift of 5.
                var start = new Vector3(10f, 30f, 679f);
                // The expected position is the start point moved 5 units outward along its
                // direction from the origin, within 0.01.
                Assert.True(Vector3.Distance(start + start.normalized * 5f, players.m_MobilmoObj.transform.position) < 0.01f);

                var wheel = players.playerMobilmo.ActionA[-40];
                var booster = players.playerMobilmo.ActionA[-61];
                var roll = wheel.GetComponentsInChildren<Parts>().Last();
                var motor = booster.GetComponentsInChildren<Parts>().Last();
                // The roll angle and the booster's energy are read before any lever input so the
                // changes can be compared afterwards.
                float angle = roll.m_RollTrans.localEulerAngles.y;
                Assert.Equal(0f, motor.EnagyValue);

                // Lever A up sets lever value 0 to 1. Twenty frames later both modules' animations
                // play, the wheel's roll transform has turned and the booster has energy.
                game.Run("tap UI/Controller/ActionLever/Levers/LeverA/Up", "frames 20");
                Assert.Equal(1f, players.m_fLeverValue[0]);
                Assert.True(wheel.m_Anim.IsPlaying(wheel.m_ModuleAnim.name));
                Assert.True(booster.m_Anim.IsPlaying(booster.m_ModuleAnim.name));
                Assert.NotEqual(angle, roll.m_RollTrans.localEulerAngles.y);
                Assert.True(motor.EnagyValue > 0f);

                Quaternion before = players.m_MobilmoObj.transform.rotation;
                // The turn stick is tapped first and then dragged for one second; it turns the
                // vehicle but leaves the RollHorizontal axis at 0.
                game.Run("tap UI/Controller/TurnStick/TurnUI", "drag 250 150 330 150 1");
                Assert.NotEqual(before, players.m_MobilmoObj.transform.rotation);
                Assert.Equal(0f, CrossPlatformInputManager.GetAxisRaw("RollHorizontal"));
            }
        }

        [Fact]
        public void TheWorldMapShowsTheAreasAndTeleportsTheVehicle()
        {
            using (var game = new GameHarness())
            {
                GameServer.Store.Vehicle theirs;
                EnterWorld(game, out theirs);
                // The nine area name keys, in the order of AreaPoint1 to AreaPoint9; the loop adds
                // 1 to each index.
                var keys = new[] { Localization.LocalizeKey.W100_D_Name, Localization.LocalizeKey.W100_P_Name, Localization.LocalizeKey.W100_I_Name,
                    Localization.LocalizeKey.W100_De_Name, Localization.LocalizeKey.W100_Sea_Name, Localization.LocalizeKey.W100_C_Name,
                    Localization.LocalizeKey.W100_W_Name, Localization.LocalizeKey.W100_F_Name, Localization.LocalizeKey.W100_L_Name };
                game.Run("tap UI/World/WorldMapButton", "wait 4");
                Assert.Equal(eSCENETYPE.WORLDMAP, Scene);
                for (int i = 0; i < keys.Length; i++)
                    Assert.Equal(Localized(keys[i]), Shown("UI/WorldMap/AreaPoints/AreaPoint" + (i + 1) + "/Unselected/Name"));

                // The third select button picks the W100_I area. Its first lead line is the info
                // text up to the first '@'.
                game.Run("tap UI/WorldMap/SelectButtons/AreaButton3", "wait 1.5");
                var fader = Player.FindPath("UI/WorldMap/SelectPanel").GetComponent<AreaInfoCrossFader>();
                var info = fader.AreaInfos[fader.CurrentIndex];
                Assert.Equal(Localized(Localization.LocalizeKey.W100_I_Name), info.AreaName.text);
                Assert.Equal(Localized(Localization.LocalizeKey.W100_I_Info).Split('@')[0], info.AreaLeads[0].text);

                game.Run("tap UI/WorldMap/GoButton", "wait 0.5");
                var dialog = SingletonMonoBehaviour<UIManager>.Instance.dialog;
                Assert.Equal(Localized(Localization.LocalizeKey.D000_Worldmap_Caption_Confirm), dialog.TitleText.text);
                Assert.Equal(Localized(Localization.LocalizeKey.D000_Worldmap_Info_Teleport), dialog.InfoText.text);
                // After the dialog's OK, the vehicle stands 5 units above ground point 2 (the
                // third area, counted from 0), the area becomes FRUITS_ICEBERG and that area's
                // main audio clip plays.
                game.Run("tap UI/Dialog/Panel/Ok", "wait 3");
                var vehicle = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj;
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                Assert.Equal(eAREATYPE.FRUITS_ICEBERG, WorldManager.Instance.NowArea);
                Vector3 point = TeleportManager.Instance.GroundHeightOf(2);
                Assert.True(Vector3.Distance(point + point.normalized * 5f, vehicle.transform.position) < 0.01f);
                Assert.Equal("w4_fruits_field_1", SingletonMonoBehaviour<AudioManager>.Instance.MainAudio.clip.name);

                // Again to the map, and back to the world by the back key: the vehicle is there.
                game.Run("tap UI/World/WorldMapButton", "wait 4", "key Space");
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                Assert.True(vehicle.activeSelf);

                // My Page, and the world in the next run: it starts where the teleport left the vehicle.
                game.Run("tap UI/World/MyPageButton", "wait 2");
                game.Restart("wait 10", TapStart, "wait 2", "tap UI/MyPage/WorldButton", "wait 2");
                Assert.Equal(eAREATYPE.FRUITS_ICEBERG, WorldManager.Instance.NowArea);
            }
        }

        [Fact]
        public void ARecordedRunIsPostedAndOtherPlayersRunsReplay()
        {
            using (var game = new GameHarness())
            {
                GameServer.Store.Vehicle theirs;
                var mine = EnterWorld(game, out theirs);
                // Exactly one nearby replay is expected, the other player's, placed at its
                // recording's start point with both motion entries.
                var replay = Assert.Single(SingletonMonoBehaviour<MobilmoManager>.Instance.nearmobObjList).GetComponent<Mobilmo>();
                Assert.Equal(theirs.Id, replay.mobilmoId);
                Assert.Equal(new Vector3(10f, 42f, 680f), replay.transform.position);
                Assert.Equal(new[] { 1, -1 }, replay.recordingMotionDataList.Select(m => m.motionNum));
                // After one second the motion that starts at 0.5 s has begun, so the wheel plays
                // either its forward or its reverse animation.
                game.Run("wait 1");
                var wheel = replay.ActionA[-40];
                Assert.True(wheel.m_Anim.IsPlaying(wheel.m_ModuleAnim.name) || wheel.m_Anim.IsPlaying(wheel.m_ModuleReverseAnim.name));

                // A touch on the replay, whose action part is new to me: the panel shows the part, and
                // OK goes on to the replay's view, whose close brings the world back.
                Vector3 p = Camera.main.WorldToScreenPoint(replay.GetComponentInChildren<Parts>().transform.position);
                // Invariant formatting keeps '.' as the decimal mark in the touch command's
                // coordinates.
                game.Run(FormattableString.Invariant($"touch {p.x} {p.y}"), "wait 2");
                var got = Player.FindPath("UI/GetModulePanel");
                Assert.True(got.activeSelf);
                Assert.NotNull(got.transform.Find("Content/ModuleArea(Clone)/Module(Clone)"));
                game.Run("tap UI/GetModulePanel/OkButton", "wait 1");
                Assert.False(got.activeSelf);
                Assert.Equal("Hanako's car", Shown("UI/Dna/MobilmoName"));
                game.Run("tap UI/Dna/WorldCloseButton", "wait 1");

                var vehicle = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform;
                Vector3 start = vehicle.position;
                // Recording starts, lever A goes up a second later and is held for two seconds,
                // then recording stops. One recording is posted with the start position and a
                // single motion number 1 that begins about 1 s in, within 0.9 to 1.2.
                game.Run("tap UI/World/RecordButton", "wait 1", "tap UI/Controller/ActionLever/Levers/LeverA/Up", "wait 2", "tap UI/World/RecordButton", "wait 1");
                var item = Assert.Single(mine.Recordings).Item;
                Assert.Equal(new[] { start.x, start.y, start.z }, new[] { "startPointX", "startPointY", "startPointZ" }.Select(k => (float)GameServer.Store.Num(item[k])));
                var motion = Assert.Single((JsonArray)item["motions"]);
                Assert.Equal(1, GameServer.Store.Int(motion["motionNum"]));
                Assert.InRange(GameServer.Store.Num(motion["motionStartTime"]), 0.9, 1.2);

                Vector3 end = vehicle.position;
                // Leaving for My Page stores the vehicle as the user's main vehicle and its
                // position at that moment as the start point.
                game.Run("tap UI/World/MyPageButton", "wait 2");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                var me = game.Server.Store.UserOf(mine.UserId);
                Assert.Equal(mine.Id, me.MainMobilityId);
                Assert.Equal(new[] { end.x, end.y, end.z }, me.Start.Take(3).Select(v => (float)v));
            }
        }

        [Fact]
        public void ACopiedReplayOpensTheBuildScreenOnItsCore()
        {
            using (var game = new GameHarness())
            {
                GameServer.Store.Vehicle theirs;
                // The action-part mode chosen and left first: the copy is still a vehicle.
                EnterWorld(game, out theirs, "tap UI/MenuBar/CreateButton", "wait 1", "tap UI/CreateModeSelect/Select/ModuleButton", "wait 1", "key Escape", "wait 2");
                // The replay, in view ahead of mine, touched; past the panel of its action part, its view.
                var replay = Assert.Single(SingletonMonoBehaviour<MobilmoManager>.Instance.nearmobObjList);
                Vector3 p = Camera.main.WorldToScreenPoint(replay.GetComponentInChildren<Parts>().transform.position);
                game.Run(FormattableString.Invariant($"touch {p.x} {p.y}"), "wait 1", "tap UI/GetModulePanel/OkButton", "wait 1");
                Assert.Equal("Hanako", Shown("UI/Dna/UserName"));

                // Its copy: the build screen on its core, which stays when a part is picked; the part
                // joined, the new vehicle is saved as the copied one's child.
                game.Run("tap UI/Dna/WorldCloseButton/CopyButton", "wait 2", "tap UI/Create/Mobilmo/PartsConect/PartsBarButton", "wait 1",
                    "tap UI/Create/Mobilmo/PartsPanel/PartsBar/PrimitivePartsButton", "tap UI/Create/Mobilmo/PartsPanel/PartsBar/PrimitiveScroll/partsSphere", "wait 1");
                Assert.Equal(eSCENETYPE.CREATE, Scene);
                Assert.Same(Player.FindPath("CreateArea/Mobilmo/ChildObj0/partsCube(Clone)"), CreateManager.Instance.m_Core);
                Assert.Equal("partsSphere(Clone)", CreateManager.Instance.CreObj.name);
                // Core joint J5 is touched through the modeling camera and sphere joint J3 through
                // the sub camera, which joins the sphere. The build is then completed, confirmed
                // and named Copy.
                game.Run("touchobj CreateArea/Mobilmo/ChildObj0/partsCube(Clone)/Joint/J5 CameraManager/ModelingCameraCenter/ModelingCamera",
                    "touchobj PartsArea/partsSphere(Clone)/Joint/J3 PartsArea/SubCamera", "wait 1", "tap UI/Create/Mobilmo/PartsConect/CompleteButton", "wait 1",
                    "tap UI/Dialog/Panel/Ok", "wait 1", "type UI/NameNew/NameInput Copy", "tap UI/NameNew/OkButton", "wait 3");
                // The saved copy's parentId is the replayed vehicle's id.
                Assert.Equal(theirs.Id, GameServer.Store.Int(game.Server.Store.Vehicles.Values.Single(v => (string)v.Body["name"] == "Copy").Body["parentId"]));
            }
        }

        [Fact]
        public void AreasFollowTheGroundUnderTheVehicleAndTheTeleportPoints()
        {
            using (var game = new GameHarness())
            {
                GameServer.Store.Vehicle theirs;
                EnterWorld(game, out theirs);
                var world = WorldManager.Instance;
                var vehicle = SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_MobilmoObj.transform;
                // The vehicle is placed 1 unit above the planet's surface in area direction i, and
                // two frames later NowArea is area i + 1. Going from 8 down to 0 changes the area
                // at every step.
                for (int i = 8; i >= 0; i--)
                {
                    vehicle.position = GameStart.AreaDirection(i) * (GameStart.PlanetRadius + 1f);
                    game.Run("frames 2");
                    Assert.Equal((eAREATYPE)(i + 1), world.NowArea);
                }
                for (int i = 0; i < 9; i++)
                {
                    // Move sets NextArea at once; NowArea follows only after the frames run.
                    TeleportManager.Instance.Move(i);
                    Assert.Equal((eAREATYPE)(i + 1), world.NextArea);
                    game.Run("frames 2");
                    Assert.Equal((eAREATYPE)(i + 1), world.NowArea);
                }
            }
        }
    }
}
