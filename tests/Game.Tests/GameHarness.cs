using System;
using System.IO;
using System.Text.Json.Nodes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // The game from its start, as `dotnet run --project src` runs it: the server stand-in in-process
    // on a free port, a new data folder (GAME_DATA), the scenes built by the start from "Preload",
    // and the player's typed commands. Dispose stops the server and deletes the folder.
    // The helpers that the tests share: `using static Game.Tests.GameHarness;` names them.
    public sealed class GameHarness : IDisposable
    {
        public const string TapStart = "tap UI/Title/StartPanel/StartButton";

        public readonly GameServer.Server Server;
        public readonly string DataDir;

        public GameHarness()
        {
            Server = GameServer.Server.Start(0);
            DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("GAME_DATA", DataDir);
            DOTween.KillAll();
            Restart();
        }

        // Typed commands, one a line, as the player reads them.
        public void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Command(command);
        }

        // The game started again from "Preload", as a new run of the player (the data folder kept);
        // then the commands.
        public void Restart(params string[] commands)
        {
            Player.Reset();
            GameStart.Setup(Server.Url);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Preload");
            Run(commands);
        }

        // Signs "Taro" up from the title of the first start; his id.
        public int SignUp()
        {
            Run("wait 10", TapStart, "wait 2",
                "type UI/Regis/NameCreate/UserNameCreator/NamePanel/Input Taro", "tap UI/Regis/NameCreate/UserNameCreator/NamePanel/Buttons/Register", "wait 1");
            return PlayerPrefs.GetInt("userId");
        }

        // Signs "Taro" up, gives him the vehicles (their JSON), ends the tutorial and starts again:
        // the title's start, then the wait, opens My Page (or, with no vehicle, the build screen).
        public void LogIn(string wait, params string[] vehicles)
        {
            int user = SignUp();
            foreach (string body in vehicles) AddVehicle(Server.Store, user, JsonNode.Parse(body).AsObject());
            PlayerPrefs.SetInt("EndTutorial", 1);
            Restart("wait 10", TapStart, wait);
        }

        public static eSCENETYPE Scene { get { return SingletonMonoBehaviour<SceneManager>.Instance.m_SceneType; } }

        public static string Shown(string path) { return Player.FindPath(path).GetComponent<Text>().text; }

        public static string Localized(Localization.LocalizeKey key)
        {
            return LocalizeManager.Instance.GetLocalizeTextContents(key).Content;
        }

        public static GameServer.Store.User AddUser(GameServer.Store store, string name, string uuid = null)
        {
            var user = new GameServer.Store.User { Id = store.NewUserId(), Name = name, Uuid = uuid };
            store.Users[user.Id] = user;
            return user;
        }

        // The vehicle of that user, made now; its body names him as its maker.
        public static GameServer.Store.Vehicle AddVehicle(GameServer.Store store, int user, System.Text.Json.Nodes.JsonObject body)
        {
            body["createdUserId"] = user;
            var vehicle = new GameServer.Store.Vehicle { Id = store.NewVehicleId(), UserId = user, Created = DateTime.Now, Body = body };
            store.Vehicles[vehicle.Id] = vehicle;
            return vehicle;
        }

        // The user on this device, as a sign-up leaves it, with the tutorial done.
        public static void OnDevice(GameServer.Store.User user)
        {
            PlayerPrefs.SetInt("userId", user.Id);
            PlayerPrefs.SetString("uuid", user.Uuid);
            PlayerPrefs.SetInt("EndTutorial", 1);
        }

        public void Dispose()
        {
            DOTween.KillAll();
            Player.Reset();
            Server.Stop();
            Environment.SetEnvironmentVariable("GAME_DATA", null);
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
