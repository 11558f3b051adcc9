using System;
using System.IO;
using DG.Tweening;
using UnityEngine;

namespace Game.Tests
{
    // The game from its start, as `dotnet run --project src` runs it: the server stand-in in-process
    // on a free port, a new data folder (GAME_DATA), the scenes built by the start from "Preload",
    // and the player's typed commands. Dispose stops the server and deletes the folder.
    public sealed class GameHarness : IDisposable
    {
        public readonly GameServer.Server Server;
        public readonly string DataDir;

        public GameHarness()
        {
            Server = GameServer.Server.Start(0);
            DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("GAME_DATA", DataDir);
            DOTween.KillAll();
            Player.Reset();
            GameStart.Setup(Server.Url);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Preload");
        }

        // Typed commands, one a line, as the player reads them.
        public void Run(params string[] commands)
        {
            foreach (string command in commands) Player.Command(command);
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
