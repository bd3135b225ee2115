/*
 * Runs the game's example scene for tests against a game server that is started lazily on a free
 * loopback port and shared by every test. Load clears saved preferences, points the scene at that
 * server and runs a few frames. Game and the lookup, typing and round helpers need a loaded scene.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Test helper: the game's example scene on the engine stand-in, against the game-server
/// stand-in started in-process on a free port.
static class Play
{
	static readonly Lazy<string> url = new Lazy<string>(() =>
	{
		// Binding port 0 lets the operating system choose a free port, and the probe is stopped so
		// the server can bind it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		new GameServer(port, "AB\n");
		return "http://127.0.0.1:" + port + "/";
	});

	public static string Url { get { return url.Value; } }

	public static ChallengeGame Load(string launch_url = null)
	{
		PlayerPrefs.DeleteAll();
		GameScene.base_url = Url;
		CustomUrlSchemeAndroid.SetLaunchedUrl(launch_url);
		Engine.LoadScene(GameScene.Build);
		Engine.RunFrames(3);
		return Game;
	}

	public static ChallengeGame Game { get { return GameObject.Find("player").GetComponent<ChallengeGame>(); } }

	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	public static int Letters { get { return UnityEngine.Object.FindObjectsOfType<Letter>().Length; } }

	public static void Type(string input, string text) { GameObject.Find(input).GetComponent<InputField>().text = text; }

	public static bool RunUntil(Func<bool> done, int frames = 1200)
	{
		// Checks the condition before each frame, so a condition that is already true runs no
		// frames; at most `frames` frames run.
		for(int i=0; i<frames && !done(); i++)
			Engine.RunFrames(1);
		return done();
	}

	public static string Output(Action action)
	{
		var writer = new StringWriter();
		var console = Console.Out;
		var error = Console.Error;
		Console.SetOut(writer);
		Console.SetError(writer);
		try { action(); }
		finally { Console.SetOut(console); Console.SetError(error); }
		return writer.ToString();
	}

	public static string Get(string query) { return new WWW(Url + "moig.php?" + query).data; }

	/// A self-made round started through panel_new.
	public static void StartOwn(string name, string text)
	{
		Game.ButtonNewGame();
		Type("input_name", name);
		Type("input_text_1", text);
		Game.ButtonStart();
	}

	public static void KillAll()
	{
		// Reads the count once, so Kill runs that many times even if Kill changes the stored
		// count.
		for(int i=PlayerPrefs.GetInt("challenge_count"); i>0; i--)
			Game.Kill();
	}
}
