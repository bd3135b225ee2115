/*
 * Runs the game without a screen, driven from the console: it takes the server base URL and an
 * optional launch URL from the arguments, builds the scene, runs three frames and prints the
 * screen. It then reads commands line by line until input ends or a quit is requested, printing
 * the screen after each one. Any unrecognised word is sent as a message to the "player" object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// The game's start: builds the scene, runs its frames and plays the commands read from
/// standard input. Arguments: the game server's base URL and, optionally, a launch URL.
public static class Program
{
	public static void Main(string[] args)
	{
		// Without arguments, the scene's own base URL stays.
		GameScene.base_url = args.Length > 0 ? args[0] : GameScene.base_url;
		CustomUrlSchemeAndroid.SetLaunchedUrl(args.Length > 1 ? args[1] : null);
		Engine.LoadScene(GameScene.Build);
		Engine.RunFrames(3);
		Console.WriteLine(Screen());

		string line;
		while(!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Splitting into at most two parts keeps the spaces inside the argument.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1] : null;
			if(words[0] == "frames")
				Engine.RunFrames(int.Parse(argument));
			else if(words[0] == "touch")
				UnityEngine.Input.SetTouches(new Vector2(float.Parse(argument), 100));
			else if(words[0] == "release")
				UnityEngine.Input.SetTouches();
			else if(words[0] == "type")
			{
				// For example, "type name Ann Lee" sets the field "name" to "Ann Lee"; with no
				// text after the name, the field is emptied.
				string[] input = argument.Split(new[] { ' ' }, 2);
				GameObject field = GameObject.Find(input[0]);
				if(field == null || field.GetComponent<InputField>() == null)
					Console.WriteLine("no input field " + input[0] + " on the screen");
				else
					field.GetComponent<InputField>().text = input.Length > 1 ? input[1] : string.Empty;
			}
			else if(words[0] != string.Empty)
				Engine.SendMessage(GameObject.Find("player"), words[0], argument == null ? new object[0] : new object[] { argument });
			if(!Engine.QuitRequested)
				Console.WriteLine(Screen());
		}
	}

	/// What the screen shows: the active panels, the texts, lives and letters left.
	public static string Screen()
	{
		string panels = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("panel_")).Select(t => t.name));
		string texts = string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != string.Empty).Select(t => t.name + ": " + t.text));
		// Lives are counted as the objects whose names start with "heart_".
		return "[panels: " + panels + "]\n[texts: " + texts + "]\n[lives: " + UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("heart_"))
			+ ", letters: " + UnityEngine.Object.FindObjectsOfType<Letter>().Length + "]";
	}
}
