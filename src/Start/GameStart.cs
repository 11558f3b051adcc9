using System;
using System.IO;
using UnityEngine;

// The program's start: the host's settings, the scene builders, then the player loop driven by
// typed commands (stdin, or the file named as the argument).
public static partial class GameStart
{
	// GAME_SERVER: the server's base URL; unset, the code's own URLs stay.
	public static string ServerUrl;

	public static int Main(string[] args)
	{
		Setup(Environment.GetEnvironmentVariable("GAME_SERVER"));
		UnityEngine.SceneManagement.SceneManager.LoadScene("Preload");
		using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
		{
			Player.RunCommands(input);
		}
		return 0;
	}

	// Points the API at the server and registers the scenes; GAME_DATA is read by Application.persistentDataPath.
	public static void Setup(string server)
	{
		ServerUrl = string.IsNullOrEmpty(server) ? null : server.TrimEnd('/');
		if (ServerUrl != null)
		{
			WWWConst.WWW_DOMAIN = ServerUrl + "/api/v1/";
		}
		Player.RegisterScene("Preload", BuildPreload);
		Player.RegisterScene("Main", BuildMain);
	}
}
