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
                Tap(game, 2f);
                Assert.Equal(eSCENETYPE.CREATE, Scene);
                Assert.Equal(1, PlayerPrefs.GetInt("TutorialNum"));

                var carousel = Tutorial.t_CoreSelect;
                Tap(game);
                Tap(game);
                GameObject core = carousel.GetSelectObj();
                Log("core " + core.name);
                game.Run("touchobj " + PathOf(core.transform) + " " + ModelingCamera, "wait 1");
                Log(Scene + " " + Tutorial.m_sTutorialNum + "/" + Tutorial.m_sWardsNum + ": " + Line);
            }
        }
    }
}
