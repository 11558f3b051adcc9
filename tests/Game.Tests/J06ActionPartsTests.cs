using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // J6 build an action part (module) and its motion, J7 set actions on a vehicle, J19 the
    // action-parts panel; and the pose editor's key rules.
    public class ActionPartsTests
    {
        const string ModelingCamera = " CameraManager/ModelingCameraCenter/ModelingCamera";
        const string Core = "CreateArea/Module/ChildObj0/partsCube(Clone)";
        const string Front = Core + "/Child/ChildObj1/partsCube(Clone)/Child/ChildObj2";
        const string Poses = "UI/Action/Pose";
        const string MoveSet = "MobilityCanvas/ActionPartsSet/MoveSet/";

        // Signed up, the tutorial over with its vehicle on the server, started again: My Page.
        static void ToMyPage(GameHarness game)
        {
            game.LogIn("wait 4", "{\"corePartsName\":\"partsSphere\",\"corePartsColor\":0,\"corePartsScaleX\":1,\"corePartsScaleY\":1,\"corePartsScaleZ\":1,\"name\":\"First\",\"situation\":\"MAIN\",\"description\":\"\",\"parentId\":0,\"childPartsList\":[]}");
            Assert.Equal(eSCENETYPE.MYPAGE, Scene);
        }

        // A drag across the object, as the modelling camera shows it.
        static void Drag(GameHarness game, string path, float dx)
        {
            Vector3 p = CameraManager.Instance.ModelingCamera.WorldToScreenPoint(Player.FindPath(path).transform.position);
            game.Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3} 0.5", p.x, p.y, p.x + dx, p.y), "wait 0.2");
        }

        static float Angle(float a) { return a > 180f ? a - 360f : a; }

        // Create → action part: a cube core, a cube on its front, a cube on that one's front; ACTION:
        // the first action name, a drag on the front cube, pose 1, a drag back, pose 2. Returns the
        // front cube's tilt at pose 1 and pose 2.
        static float[] BuildModule(GameHarness game)
        {
            game.Run("tap UI/MenuBar/CreateButton", "wait 1", "tap UI/CreateModeSelect/Select/ModuleButton", "wait 1",
                "touchobj CreateArea/partsCube(Clone)" + ModelingCamera, "wait 1");
            foreach (string joint in new[] { Core + "/Joint/J3", Core + "/Child/ChildObj1/partsCube(Clone)/Joint/J2" })
            {
                game.Run("tap UI/Create/Module/PartsConect/PartsBarButton", "wait 1", "tap UI/Create/Module/PartsPanel/partsCube", "wait 1",
                    "touchobj " + joint + ModelingCamera, "touchobj PartsArea/partsCube(Clone)/Joint/J3 PartsArea/SubCamera", "wait 1");
            }
            Assert.Equal(2, ApiModuleManager.Instance.newModuleChildPartsDic.Count);

            game.Run("tap UI/Create/Module/PartsConect/CompleteButton", "wait 1");
            Assert.Equal(eSCENETYPE.ACTION, Scene);
            // The name list, closed by the back key and opened again, lists each name once.
            game.Run("tap UI/Action/ActionButton", "key Escape", "wait 0.5", "tap UI/Action/ActionButton");
            Assert.Equal(ActionManager.Instance.ActionIconNum, Player.FindPath("UI/Action/ActionListPanel/ActionButtons").transform.childCount);
            game.Run("tap UI/Action/ActionListPanel/ActionButtons/ActionIconButton(Clone)", "wait 0.5");
            var leap = Player.FindPath(Front + "/Center/Leap").transform;
            Drag(game, Front + "/partsCube(Clone)", -60f);
            float pose1 = Angle(leap.localEulerAngles.x);
            game.Run("tap " + Poses + "1/Plus", "wait 0.5");
            Drag(game, Front + "/partsCube(Clone)", 100f);
            float pose2 = Angle(leap.localEulerAngles.x);
            game.Run("tap " + Poses + "2/Plus", "wait 0.5");
            Assert.NotEqual(0f, pose1);
            Assert.NotEqual(pose1, pose2);
            return new[] { pose1, pose2 };
        }

        // The module finished: posted, its motion posted, fetched back; My Page again.
        static GameServer.Store.Module SaveModule(GameHarness game)
        {
            game.Run("tap UI/Action/CompleteButton", "wait 2");
            Assert.Equal(eSCENETYPE.MYPAGE, Scene);
            return Assert.Single(game.Server.Store.Modules.Values);
        }

        static AnimationCurve Curve(string path)
        {
            return CreateManager.Instance.m_Module.m_AnimCurveDic[path];
        }

        [Fact]
        public void AModuleBuiltAndPosedIsStoredAndComesBackWithItsMotion()
        {
            using (var game = new GameHarness())
            {
                ToMyPage(game);
                float[] poses = BuildModule(game);
                Assert.Equal("Forward", CreateManager.Instance.m_Module.iconKey);
                var module = SaveModule(game);

                // The parts: the core and its two cubes, each on its parent's joint.
                Assert.Equal("partsCube", module.Body["corePartsName"].GetValue<string>());
                var parts = module.Body["childPartsList"].AsArray();
                Assert.Equal(new[] { "Child", "Child1" }, parts.Select(p => p["parentPartsName"].GetValue<string>()));
                Assert.Equal(new[] { 3, 2 }, parts.Select(p => p["parentPartsJointNo"].GetValue<int>()));
                Assert.Equal(0, module.Motion["actionId"].GetValue<int>());

                // The pose keys: the front cube's tilt at the neutral pose (the first pose's), pose 1 and pose 2.
                var tilt = module.Motion["motionData"].AsArray().Single(d => d["posePath"].GetValue<string>() == "ChildObj2/Center/Leap_localEulerAngles.x");
                Assert.Equal(new[] { 0f, 1f, 2f }, tilt["poseData"].AsArray().Select(k => k["poseKeyTime"].GetValue<float>()));
                Assert.Equal(new[] { poses[0], poses[0], poses[1] }, tilt["poseData"].AsArray().Select(k => k["poseKeyValue"].GetValue<float>()), new Near());

                // GET module/{id} rebuilt it (kept by its id), and its clip moves the front cube between the poses.
                Assert.True(PlayerPrefs.HasKey(module.Id.ToString()));
                var rebuilt = ModuleManager.Instance.moduleDic[module.Id.ToString()].GetComponent<Module>();
                Assert.Equal("Forward", rebuilt.iconKey);
                Assert.Equal(3, rebuilt.GetComponentsInChildren<Parts>(true).Length);
                var leap = rebuilt.transform.Find("ChildObj0/partsCube(Clone)/Child/ChildObj1/partsCube(Clone)/Child/ChildObj2/Center/Leap");
                var clip = ActionManager.Instance._ModelingAnim(rebuilt);
                clip.SampleAnimation(rebuilt.gameObject, 1f);
                Assert.Equal(poses[0], Angle(leap.localEulerAngles.x), 2);
                clip.SampleAnimation(rebuilt.gameObject, 1.5f);
                Assert.Equal((poses[0] + poses[1]) / 2f, Angle(leap.localEulerAngles.x), 2);
                clip.SampleAnimation(rebuilt.gameObject, 2f);
                Assert.Equal(poses[1], Angle(leap.localEulerAngles.x), 2);
            }
        }

        [Fact]
        public void PosesKeyEveryCurveAndTheLastPoseCanBeDeleted()
        {
            using (var game = new GameHarness())
            {
                ToMyPage(game);
                float[] poses = BuildModule(game);
                var curves = CreateManager.Instance.m_Module.m_AnimCurveDic;

                // Each part gets its three angles and four Parts values; each pose adds one key to
                // every curve, at the pose's time.
                Assert.Equal(14, curves.Count);
                Assert.All(curves.Values, c => Assert.Equal(new[] { 0f, 1f, 2f }, c.keys.Select(k => k.time)));

                // A tilt past 180 is kept as the negative angle, and between two poses the tilt
                // moves in a straight line; the energy steps from pose to pose.
                var tilt = Curve("ChildObj2/Center/Leap_localEulerAngles.x");
                float shown = Player.FindPath(Front + "/Center/Leap").transform.localEulerAngles.x;
                Assert.True(shown > 180f);
                Assert.Equal(shown - 360f, tilt.keys[2].value, 2);
                Assert.Equal((poses[0] + poses[1]) / 2f, tilt.Evaluate(1.5f), 2);
                Assert.All(Curve("ChildObj2/partsCube(Clone)_EnagyValue").keys, k => Assert.True(float.IsInfinity(k.outTangent)));

                // Deleting the last pose takes its key out of every curve and opens its slot again;
                // the pose before it gets the delete button.
                var pose2 = Player.FindPath(Poses + "2").GetComponent<Pose>();
                var pose1 = Player.FindPath(Poses + "1").GetComponent<Pose>();
                Assert.True(pose2.DeleteButton);
                Assert.False(pose1.DeleteButton);
                game.Run("tap " + Poses + "2/Delete", "wait 0.2");
                Assert.All(curves.Values, c => Assert.Equal(new[] { 0f, 1f }, c.keys.Select(k => k.time)));
                Assert.False(pose2.PoseImage);
                Assert.True(pose2.PlusButton);
                Assert.True(pose1.DeleteButton);
                Assert.True(ActionManager.Instance.IsActionSetInOne());
            }
        }

        [Fact]
        public void ActionsSetOnAVehicleAreStoredAndPlayAfterARestart()
        {
            using (var game = new GameHarness())
            {
                ToMyPage(game);
                BuildModule(game);
                var module = SaveModule(game);

                // A vehicle with the new module on the core's front and the first default one on
                // the core's left (which the new module's front cube covers, so it goes there); tried
                // out and named.
                game.Run("tap UI/MenuBar/CreateButton", "wait 1", "tap UI/CreateModeSelect/Select/MobilmoButton", "wait 1",
                    "tap UI/Create/Mobilmo/CoreSelect/Right", "wait 1", "touchobj CreateArea/partsCube(Clone)" + ModelingCamera, "wait 1", "tap UI/Create/Mobilmo/PartsConect/PartsBarButton", "wait 1");
                var list = Player.FindPath("UI/Create/Mobilmo/PartsPanel/PartsBar/ActionScroll/Content").transform;
                string vehicleCore = "CreateArea/Mobilmo/ChildObj0/partsCube(Clone)";
                foreach (var pick in new[] { Tuple.Create(module.Id.ToString(), vehicleCore + "/Joint/J3"), Tuple.Create("-1", vehicleCore + "/Joint/J5") })
                {
                    var entry = list.Cast<Transform>().First(e => e.GetComponentInChildren<Module>().m_moduleId == pick.Item1);
                    Assert.Null(UIInput.Tap(entry.gameObject));
                    game.Run("wait 1", "touchobj " + pick.Item2 + ModelingCamera, "touchobj PartsArea/Module/ChildObj0/partsCube(Clone)/Joint/J3 PartsArea/SubCamera", "wait 1");
                }
                game.Run("tap UI/Create/Mobilmo/PartsConect/CompleteButton", "wait 1", "tap " + MoveSet + "CompleteButton", "wait 2",
                    "tap UI/DemoWorld/NameNewButton", "wait 1", "type UI/NameNew/NameInput Car", "tap UI/NameNew/OkButton", "wait 3");
                var vehicle = game.Server.Store.Vehicles.Values.Single(v => v.Body["name"].GetValue<string>() == "Car");
                var rows = vehicle.Body["childPartsList"].AsArray();
                string newKey = module.Id + rows[0]["childPartsName"].GetValue<string>(), defaultKey = "-1" + rows[1]["childPartsName"].GetValue<string>();

                // My Page → action set: A gets the new module, X the default one, each dragged from
                // the list into the set area.
                Assert.Equal(vehicle.Id, MyPageManager.Instance.CurrentMobility.GetComponent<Mobilmo>().mobilmoId);
                game.Run("tap UI/MyPage/ActionSetButton", "wait 2");
                Assert.Equal(eSCENETYPE.ACTIONPARTSSET, Scene);
                foreach (var pick in new[] { Tuple.Create("ButtonA", module.Id.ToString()), Tuple.Create("ButtonX", "-1") })
                {
                    game.Run("tap " + MoveSet + pick.Item1, "wait 0.5", "touch 300 200");
                    var entry = Player.FindPath(MoveSet + "ListArea").transform.Cast<Transform>().First(e => e.GetComponent<ActionObj>().Module.GetComponent<Module>().m_moduleId == pick.Item2);
                    Assert.True(entry.GetComponent<ActionObj>().Module.activeSelf);
                    Assert.Null(UIInput.Tap(entry.gameObject));
                    game.Run("wait 0.5");
                    Assert.Equal(Player.FindPath(MoveSet + "SetArea").transform, entry.parent);
                }
                // B: one bound, then dragged from its button back onto the list, where its look shows.
                game.Run("tap " + MoveSet + "ButtonB", "wait 0.5", "touch 300 200", "tap " + MoveSet + "ListArea/ActionObj(Clone)", "wait 0.5",
                    "touch 150 600", "tap " + MoveSet + "SetArea/ActionObj(Clone)", "wait 0.5");
                Assert.Equal(0, Player.FindPath(MoveSet + "SetArea").transform.childCount);
                Assert.All(Player.FindPath(MoveSet + "ListArea").GetComponentsInChildren<ActionObj>(), e => Assert.True(e.Module.activeSelf));
                game.Run("tap " + MoveSet + "CompleteButton", "wait 2");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                Func<string, string> keys = path => string.Join(",", vehicle.Motions.Select(m => m["motionData"][0]).Single(d => d["posePath"].GetValue<string>() == path)["poseData"].AsArray().Select(k => (int)k["poseKeyValue"].GetValue<double>()));
                Assert.Equal(newKey, keys("ActionA"));
                Assert.Equal(defaultKey, keys("ActionX"));
                Assert.Equal("0", keys("ActionB"));
                Assert.Equal(newKey + "," + defaultKey, keys("AllAction"));

                // After a restart, in the world with this vehicle: lever A plays the new module (its
                // front cube tilts), lever X the default one.
                game.Restart("wait 10", TapStart, "wait 4");
                game.Run("tap UI/MyPage/Background/SwitchButtons/Next", "wait 2", "tap UI/MyPage/WorldButton", "wait 5");
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                var player = PlayerMobilmoManager.Instance.playerMobilmo;
                Assert.Equal(vehicle.Id, player.mobilmoId);
                var onA = Assert.Single(player.ActionA.Values);
                var onX = Assert.Single(player.ActionX.Values);
                Assert.Equal(module.Id.ToString(), onA.m_moduleId);
                Assert.Equal("-1", onX.m_moduleId);
                var tilt = onA.transform.Find("ChildObj2/Center/Leap");
                game.Run("tap UI/Controller/ActionLever/Levers/LeverA/Up", "frames 10");
                Assert.True(onA.m_bIsActionPlay);
                Assert.False(onX.m_bIsActionPlay);
                Assert.NotEqual(0f, Angle(tilt.localEulerAngles.x));
                Player.FindPath("UI/Controller/ActionLever/Levers/LeverA").GetComponent<Slider>().value = 0f;
                game.Run("wait 3", "tap UI/Controller/ActionLever/Levers/LeverX/Up", "frames 10");
                Assert.True(onX.m_bIsActionPlay);
            }
        }

        [Fact]
        public void ThePanelListsTheModuleBesideTheDefaultsAndDeletesIt()
        {
            using (var game = new GameHarness())
            {
                ToMyPage(game);
                BuildModule(game);
                var module = SaveModule(game);
                // A second vehicle of his carries the module (as the server keeps it).
                AddVehicle(game.Server.Store, PlayerPrefs.GetInt("userId"), System.Text.Json.Nodes.JsonNode.Parse("{\"corePartsName\":\"partsCube\",\"name\":\"Car\",\"childPartsList\":[{\"partsType\":\"Module\",\"moduleId\":" + module.Id + "}]}").AsObject());

                game.Run("tap UI/MyPage/PartsListButton", "wait 1");
                Assert.Equal(eSCENETYPE.ACTIONPARTSPANEL, Scene);
                var list = Player.FindPath("UI/ActionPartsPanel/ModuleList/Content").transform;
                var ids = list.Cast<Transform>().Select(e => e.GetComponentInChildren<Module>().m_moduleId).ToArray();
                Assert.Equal(new[] { "-1", "-2", "-3", "-4", "-5", "-6", "-7", "-8", module.Id.ToString() }, ids);
                Assert.Equal("009/100", Shown("UI/ActionPartsPanel/ActionCount/Text"));
                var mine = list.GetChild(8);
                Assert.Equal("Original", mine.Find("Badge/Text").GetComponent<Text>().text);

                // Picked, it shows the delete button; deleted after the dialog's OK, with the vehicle
                // that carries it.
                Assert.False(Player.FindPath("UI/ActionPartsPanel/Menu/DeleteButton").activeSelf);
                game.Run("tap UI/ActionPartsPanel/ModuleList/Content/MyModuleArea(Clone)#9", "tap UI/ActionPartsPanel/Menu/DeleteButton", "wait 0.5", "tap UI/Dialog/Panel/Ok", "wait 2");
                Assert.Empty(game.Server.Store.Modules);
                Assert.Equal(new[] { "First" }, game.Server.Store.Vehicles.Values.Select(v => (string)v.Body["name"]));
                Assert.False(PlayerPrefs.HasKey(module.Id.ToString()));
                Assert.Equal(eSCENETYPE.ACTIONPARTSPANEL, Scene);
                Assert.Equal(8, list.childCount);
                Assert.DoesNotContain(list.Cast<Transform>(), e => e.GetComponentInChildren<Module>().m_moduleId == module.Id.ToString());
                Assert.Equal("008/100", Shown("UI/ActionPartsPanel/ActionCount/Text"));

                game.Run("tap UI/ActionPartsPanel/BackButton", "wait 2");
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);
                Assert.Equal("01/50", Shown("UI/MyPage/MobilmoCount"));
            }
        }

        // Action parts not yet kept on the device are fetched together at the start (a copied one
        // and two of one's own): each entry holds its own part, and the one picked is deleted.
        [Fact]
        public void PartsFetchedTogetherKeepTheirOwnEntries()
        {
            using (var game = new GameHarness())
            {
                var s = game.Server.Store;
                int taro = AddUser(s, "Taro", "device-taro").Id, jiro = AddUser(s, "Jiro").Id;
                int copy = ThreePlayers.Module(s, jiro, taro), first = ThreePlayers.Module(s, taro), second = ThreePlayers.Module(s, taro);
                ThreePlayers.Vehicle(s, taro, "Alpha");
                ThreePlayers.Start(game, taro);
                game.Run("tap UI/MyPage/PartsListButton", "wait 1");
                var list = Player.FindPath("UI/ActionPartsPanel/ModuleList/Content").transform;
                var entries = list.Cast<Transform>().Skip(8).ToArray();
                Assert.Equal(new[] { copy, first, second }, entries.Select(e => int.Parse(e.GetComponentInChildren<Module>().m_moduleId)).OrderBy(i => i));

                Assert.Null(UIInput.Tap(entries.Single(e => e.GetComponentInChildren<Module>().m_moduleId == first.ToString()).gameObject));
                game.Run("tap UI/ActionPartsPanel/Menu/DeleteButton", "wait 0.5", "tap UI/Dialog/Panel/Ok", "wait 2");
                Assert.Equal(new[] { copy, second }, s.Modules.Keys.OrderBy(i => i));

                // The copy deleted: it leaves my list, and its maker keeps it.
                var copied = list.Cast<Transform>().Single(e => e.GetComponentInChildren<Module>().m_moduleId == copy.ToString());
                game.Run("tap UI/ActionPartsPanel/ModuleList/Content/MyModuleArea(Clone)#" + (copied.GetSiblingIndex() + 1), "tap UI/ActionPartsPanel/Menu/DeleteButton", "wait 0.5", "tap UI/Dialog/Panel/Ok", "wait 2");
                Assert.Equal(new[] { copy, second }, s.Modules.Keys.OrderBy(i => i));
                Assert.Equal(new[] { second }, s.UserOf(taro).Modules);
            }
        }

        class Near : System.Collections.Generic.IEqualityComparer<float>
        {
            public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.01f; }
            public int GetHashCode(float a) { return 0; }
        }
    }
}
