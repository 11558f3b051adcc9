using System;
using System.Globalization;
using System.Linq;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameHarness;

namespace Game.Tests
{
    // J4 the tutorial, from a new sign-up: the four scripts played a talk-button tap at a time, each
    // action doing what it names, to the medal and the stored end; and a restart in the middle.
    public class TutorialTests
    {
        const string Talk = "TutorialCanvas/TalkPanel/TalkButton";
        const string Mobilmo = "UI/Create/Mobilmo/";
        const string MoveSet = "MobilityCanvas/ActionPartsSet/MoveSet/";

        static TutorialManager Tutorial { get { return SingletonMonoBehaviour<TutorialManager>.Instance; } }
        static string Line { get { return Tutorial.TalkText.text; } }

        // Segment n of a script, as the talk panel shows it.
        static string Say(LocalizeKey script, int n)
        {
            return LocalizeManager.Instance.GetLocalizeTextContents(script).Content.Split(new[] { "@@" }, StringSplitOptions.None)[n].Split('#')[0];
        }

        static void Tap(GameHarness game, float seconds = 1.5f)
        {
            game.Run("tap " + Talk, "wait " + seconds.ToString(CultureInfo.InvariantCulture));
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        // A touch on the joint's outer half, which its part does not hide from the camera.
        static void TouchJoint(GameHarness game, Parts parts, int number, Camera camera)
        {
            Vector3 joint = parts.m_PartsJointList[number].transform.position;
            Vector3 at = camera.WorldToScreenPoint(joint + (joint - parts.transform.position) * 0.3f);
            game.Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1}", at.x, at.y));
        }

        // Sign-up, the intro, and the opening script down to the planet and on to the build screen.
        static void Opening(GameHarness game)
        {
            game.SignUp();
            game.Run("wait 20");
            Assert.Equal(eSCENETYPE.TUTORIAL, Scene);
            Assert.Equal(Say(LocalizeKey.T010_Opening_Serif, 0), Line);
            // The first segment's voice number 4: the joy voice.
            Assert.Equal("Tutorial_Voice_Fix_Joy", SingletonMonoBehaviour<AudioManager>.Instance.MainAudio.lastPlayed.name);
            Tap(game);
            Tap(game);
            Assert.Equal(eSCENETYPE.WORLD, Scene);
            Assert.Equal(new[] { -2, -3 }, MobilmoManager.Instance.nearmobObjList.Select(m => m.GetComponent<Mobilmo>().mobilmoId));
            Assert.Equal(Say(LocalizeKey.T010_Opening_Serif, 2), Line);
            Tap(game);
            Tap(game, 2f);
            Assert.Equal(eSCENETYPE.CREATE, Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialNum"));
            Assert.Equal(Say(LocalizeKey.T010_Mobilmo_Create_Serif, 0), Line);
        }

        [Fact]
        public void TheScriptsRunToTheEndWithTheVehicleAndTheMedal()
        {
            using (var game = new GameHarness())
            {
                Opening(game);

                // The core: the carousel turned right, the circled core tapped.
                Tap(game);
                Tap(game, 2.5f);
                GameObject core = Tutorial.t_CoreSelect.GetSelectObj();
                Assert.Equal("partsCube(Clone)", core.name);
                Assert.True(Tutorial.CircleRectTran.gameObject.activeSelf);
                game.Run("touchobj " + PathOf(core.transform) + " CameraManager/ModelingCameraCenter/ModelingCamera", "wait 1");
                Assert.Same(core, CreateManager.Instance.m_Core);
                Assert.Equal(Say(LocalizeKey.T010_Mobilmo_Create_Serif, 2), Line);

                // Two action parts from the list, joined where the finger shows: core joint 5, then 4.
                var coreParts = core.GetComponent<Parts>();
                for (int i = 0; i < 2; i++)
                {
                    Tap(game);
                    if (i == 0) game.Run("tap " + Mobilmo + "PartsConect/PartsBarButton", "wait 1");
                    var entry = Player.FindPath(Mobilmo + "PartsPanel/PartsBar/ActionScroll/Content").transform.GetChild(0);
                    game.Run("tap " + PathOf(entry), "wait 1");
                    Assert.True(Tutorial.FingerRectTran.gameObject.activeSelf);
                    var module = CreateManager.Instance.CreObj.GetComponent<Module>().m_CoreObj.GetComponent<Parts>();
                    TouchJoint(game, coreParts, 5 - i, CameraManager.Instance.ModelingCamera);
                    TouchJoint(game, module, 4 + i, CameraManager.Instance.SubCamera);
                    game.Run("wait 1.5");
                    Assert.True(coreParts.m_PartsJointList[5 - i].m_bIsConnect);
                }
                Assert.Equal(2, ApiMobilityManager.Instance.newMobilityPartsList.Count);
                Assert.Equal(Say(LocalizeKey.T010_Mobilmo_Create_Serif, 4), Line);

                // Complete, the part dragged onto X, the test drive with lever X, the name, the save.
                Tap(game);
                game.Run("tap " + Mobilmo + "PartsConect/CompleteButton", "wait 1.5");
                Assert.Equal(eSCENETYPE.ACTIONPARTSSET, Scene);
                Tap(game);
                var listed = Player.FindPath(MoveSet + "ListArea").transform.GetChild(0);
                game.Run("touch 300 200", "tap " + PathOf(listed), "wait 1.5");
                Assert.Equal("SetArea", listed.parent.name);
                Assert.Equal(Say(LocalizeKey.T010_Mobilmo_Create_Serif, 6), Line);
                Tap(game);
                game.Run("tap " + MoveSet + "CompleteButton", "wait 1.5");
                Assert.Equal(eSCENETYPE.DEMOWORLD, Scene);
                game.Run("tap UI/Controller/ActionLever/Levers/LeverX/Up", "wait 3");
                Assert.Equal(Say(LocalizeKey.T010_Mobilmo_Create_Serif, 7), Line);
                Tap(game);
                Assert.Equal(eSCENETYPE.NAME_NEW, Scene);
                Tap(game);
                game.Run("type UI/NameNew/NameInput Rover", "tap UI/NameNew/OkButton", "wait 2");
                Assert.Equal(Say(LocalizeKey.T010_Mobilmo_Create_Serif, 9), Line);
                Tap(game, 3f);
                var vehicle = game.Server.Store.Vehicles.Values.Single();
                Assert.Equal("Rover", (string)vehicle.Body["name"]);
                Assert.Equal(2, ((System.Text.Json.Nodes.JsonArray)vehicle.Body["childPartsList"]).Count);
                Assert.Equal(2, PlayerPrefs.GetInt("TutorialNum"));
                Assert.Equal(eSCENETYPE.MYPAGE, Scene);

                // My Page: the create button pointed at, then out to the world; a drive of 20 units
                // (carried by move to the time attack's character), back to the start, a recording.
                Tap(game, 3f);
                Tap(game);
                game.Run("tap UI/MyPage/WorldButton", "wait 4");
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                Assert.Equal(Say(LocalizeKey.T010_World_Landing_Serif, 3), Line);
                Tap(game);
                game.Run("move Planet/Mobilmo Planet/Area1/TimeAttackChara 1", "wait 2");
                Assert.Equal(Say(LocalizeKey.T010_World_Landing_Serif, 4), Line);
                Tap(game);
                Tap(game);
                Assert.Equal(Say(LocalizeKey.T010_World_Landing_Serif, 5), Line);
                game.Run("tap UI/World/RecordButton", "wait 7");
                Assert.Equal(-1, MobilmoManager.Instance.nearmobObjList.Single().GetComponent<Mobilmo>().mobilmoId);
                Assert.Equal(Say(LocalizeKey.T010_World_Landing_Serif, 6), Line);

                // Another player's run, circled; met by a touch on the circle, its DNA, then the last script.
                Tap(game, 2f);
                var met = MobilmoManager.Instance.nearmobObjList.Single();
                Assert.Equal(-2, met.GetComponent<Mobilmo>().mobilmoId);
                Assert.True(Tutorial.CircleRectTran.gameObject.activeSelf);
                Vector3 circle = Tutorial.CircleRectTran.position;
                game.Run(FormattableString.Invariant($"touch {circle.x} {circle.y}"), "wait 1");
                Assert.Equal(Say(LocalizeKey.T010_World_Landing_Serif, 8), Line);
                Assert.Equal("Navi", Shown("UI/Dna/UserName"));
                game.Run("tap UI/Dna/TutorialGetModulePanel/OkButton", "wait 1");
                Tap(game, 2f);
                Assert.Equal(3, PlayerPrefs.GetInt("TutorialNum"));
                Assert.Equal(Say(LocalizeKey.T010_World_End_Serif, 0), Line);

                // The medal, then the end: prize 4 posted for the vehicle, the end stored.
                Tap(game);
                Tap(game);
                Assert.True(Player.FindPath("UI/Prized").activeInHierarchy);
                game.Run("tap UI/Prized/CloseButton", "wait 1");
                Assert.Equal(Say(LocalizeKey.T010_World_End_Serif, 2), Line);
                Tap(game);
                Tap(game, 2f);
                Assert.Contains(4, vehicle.Prizes);
                Assert.DoesNotContain(10, vehicle.Prizes);
                Assert.Equal(4, PlayerPrefs.GetInt("TutorialNum"));
                Assert.Equal(1, PlayerPrefs.GetInt("EndTutorial"));
                Assert.False(Tutorial.m_bIsTutorial);
            }
        }

        [Fact]
        public void ARestartResumesAtTheStoredStep()
        {
            using (var game = new GameHarness())
            {
                Opening(game);
                game.Restart("wait 10", TapStart, "wait 3");
                Assert.Equal(eSCENETYPE.CREATE, Scene);
                Assert.True(Tutorial.m_bIsTutorial);
                Assert.Equal(Say(LocalizeKey.T010_Mobilmo_Create_Serif, 0), Line);
                Tap(game);
                Assert.Equal(Say(LocalizeKey.T010_Mobilmo_Create_Serif, 1), Line);
            }
        }
    }
}
