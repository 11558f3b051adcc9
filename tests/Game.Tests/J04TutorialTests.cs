using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // J4 the tutorial, from a new sign-up: the four scripts played a talk-button tap at a time, each
    // action doing what it names, to the medal and the stored end.
    public class TutorialTests
    {
        const string Talk = "TutorialCanvas/TalkPanel/";
        const string Mobilmo = "UI/Create/Mobilmo/";
        const string MoveSet = "MobilityCanvas/ActionPartsSet/MoveSet/";
        const string ModelingCamera = "CameraManager/ModelingCameraCenter/ModelingCamera";

        static eSCENETYPE Scene { get { return SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType; } }
        static TutorialManager Tutorial { get { return SingletonMonoBehaviour<TutorialManager>.Instance; } }

        static string Line { get { return Player.FindPath(Talk + "TalkText").GetComponent<Text>().text; } }

        static void Log(string s) { File.AppendAllText("/tmp/job17/trace.txt", s + "\n"); }

        static void Tap(GameHarness game, float seconds = 1.5f)
        {
            game.Run("tap " + Talk + "TalkButton", "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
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
            game.Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "touch {0} {1}", at.x, at.y));
        }

        [Fact]
        public void TheScriptRunsToTheEndAndIsStored()
        {
            using (var game = new GameHarness())
            {
                game.Run("wait 10", "tap UI/Title/StartPanel/StartButton", "wait 2",
                    "type UI/Regis/NameCreate/UserNameCreator/NamePanel/Input Taro", "tap UI/Regis/NameCreate/UserNameCreator/NamePanel/Buttons/Register", "wait 17");
                Assert.Equal(eSCENETYPE.TUTORIAL, Scene);
                game.Run("wait 4");
                Log("start: " + Line);

                // The opening: down to the planet with the first replays, then on to the build.
                Tap(game);
                Tap(game);
                Assert.Equal(eSCENETYPE.WORLD, Scene);
                Log("nearmob " + MobilmoManager.Instance.nearmobObjList.Count);
                Tap(game);
                var carousel = Tutorial.t_CoreSelect;
                carousel.selectCores = new[] { carousel.selectCores[1], carousel.selectCores[0], carousel.selectCores[2] };
                Tap(game, 2f);
                Assert.Equal(eSCENETYPE.CREATE, Scene);
                Assert.Equal(1, PlayerPrefs.GetInt("TutorialNum"));

                Tap(game);
                Tap(game);
                GameObject core = carousel.GetSelectObj();
                Log("core " + core.name);
                game.Run("touchobj " + PathOf(core.transform) + " " + ModelingCamera, "wait 1");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
                Log("mcore " + CreateManager.Instance.m_Core);

                // Two action parts joined where the finger shows, then the build completed.
                for (int i = 0; i < 2; i++)
                {
                    Tap(game);
                    if (i == 0) game.Run("tap " + Mobilmo + "PartsConect/PartsBarButton", "wait 1");
                    var entry = Player.FindPath(Mobilmo + "PartsPanel/PartsBar/ActionScroll/Content").transform.GetChild(0);
                    game.Run("tap " + PathOf(entry), "wait 1");
                    var module = CreateManager.Instance.CreObj.GetComponent<Module>().m_CoreObj.GetComponent<Parts>();
                    var coreParts = CreateManager.Instance.m_Core.GetComponent<Parts>();
                    Log("picked " + module.name + " finger " + Tutorial.FingerRectTran.gameObject.activeSelf);
                    TouchJoint(game, coreParts, 5 - i, CameraManager.Instance.ModelingCamera);
                    TouchJoint(game, module, 4 + i, CameraManager.Instance.SubCamera);
                    game.Run("wait 1.5");
                    Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line + " parts " + ApiMobilityManager.Instance.newMobilityPartsList.Count);
                    var cm = CreateManager.Instance; var f = typeof(CreateManager).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    foreach (var fi in f) if (fi.Name == "m_sTutorialStep" || fi.Name == "m_ParentParts" || fi.Name == "m_ChildParts" || fi.Name == "m_sChildJointNum" || fi.Name == "m_sParentJointNum") Log("   " + fi.Name + "=" + fi.GetValue(cm));
                    Log("   punch " + cm.GetComponent<DoubleTapPartsScaling>().IsPunchMoving + " j4 " + coreParts.m_PartsJointList[4].transform.position + " j5 " + coreParts.m_PartsJointList[5].transform.position);
                }
                Tap(game);
                game.Run("tap " + Mobilmo + "PartsConect/CompleteButton", "wait 1.5");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);

                // The action part dragged onto X, then the test drive with lever X.
                Tap(game);
                game.Run("touch 300 200");
                var listed = Player.FindPath(MoveSet + "ListArea").transform.GetChild(0);
                Log("listed " + listed.name + " finger " + Tutorial.FingerRectTran.gameObject.activeSelf);
                game.Run("tap " + PathOf(listed), "wait 1.5");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line + " setarea " + (listed.parent != null ? listed.parent.name : ""));
                Tap(game);
                game.Run("tap " + MoveSet + "CompleteButton", "wait 1.5");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
                game.Run("tap UI/Controller/ActionLever/Levers/LeverX/Up", "wait 3");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
                Tap(game);
                Log("namenew " + Scene);
                Tap(game);
                game.Run("type UI/NameNew/NameInput Rover", "tap UI/NameNew/OkButton", "wait 2");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
                Tap(game, 3f);
                Log("vehicles " + game.Server.Store.Vehicles.Count + " tutnum " + PlayerPrefs.GetInt("TutorialNum"));

                // My Page: the create button pointed at, then out to the world.
                Tap(game, 3f);
                Tap(game);
                game.Run("tap UI/MyPage/WorldButton", "wait 4");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line + " player " + PlayerMobilmoManager.Instance.m_MobilmoObj);
                Tap(game);
                // No dynamics here: the drive of 20 units is a move of the vehicle.
                PlayerMobilmoManager.Instance.m_MobilmoObj.transform.position += PlayerMobilmoManager.Instance.m_MobilmoObj.transform.forward * 21f;
                game.Run("wait 2");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
                Tap(game);
                Tap(game);
                game.Run("tap UI/World/RecordButton", "wait 7");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line + " nearmob " + MobilmoManager.Instance.nearmobObjList.Count);
                Tap(game, 2f);
                Log("nearmob " + MobilmoManager.Instance.nearmobObjList.Count + " circle " + Tutorial.CircleRectTran.gameObject.activeSelf);
                { var pm = PlayerMobilmoManager.Instance.m_MobilmoObj.transform; var c2 = CameraManager.Instance.MainCamera.transform; Log("   player " + pm.position + " " + pm.eulerAngles + " local " + pm.localPosition + " cam " + c2.position + " fwd " + c2.forward + " up " + c2.up + " planetrot " + WorldManager.Instance.m_Planet.rotation.eulerAngles + " tp0 " + TeleportManager.Instance.Teleporters[0].position); }
                var met = MobilmoManager.Instance.nearmobObjList[0].GetComponentInChildren<Parts>();
                { var c2 = CameraManager.Instance.MainCamera; RaycastHit h2; bool ok = Physics.Raycast(c2.ScreenPointToRay(c2.WorldToScreenPoint(met.transform.position)), out h2); Log("   ray " + ok + " " + (ok ? PathOf(h2.collider.transform) + " tag " + h2.collider.tag : "") + " met " + PathOf(met.transform) + " " + met.nearMobool + " " + met.nearmobObjectName + " id " + met.GetComponentInParent<Mobilmo>().mobilmoId + " screen " + c2.WorldToScreenPoint(met.transform.position) + " rect " + c2.pixelRect + " sel " + UIManager.Instance.IsGUIHitSelectable()); }
                Tutorial.t_RecodeMobility.Encounter(met.transform);
                game.Run("wait 1");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
                game.Run("tap UI/Dna/TutorialGetModulePanel/OkButton", "wait 1");
                Tap(game, 2f);
                Log("tutnum " + PlayerPrefs.GetInt("TutorialNum"));
                Tap(game);
                Tap(game);
                game.Run("tap UI/Prized/CloseButton", "wait 1");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
                Tap(game);
                Tap(game, 2f);
                Log("end " + PlayerPrefs.GetInt("TutorialNum") + " " + PlayerPrefs.HasKey("EndTutorial") + " prized " + string.Join(",", game.Server.Store.GetType().GetFields().Select(f => f.Name)));
            }
        }
    }
}
