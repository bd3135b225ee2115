/*
 * Builds the whole scene in code. It names layer 8, creates prefab objects for bullets, letters
 * and leaderboard rows and hands each to Engine.Prefab, then lays out the play field colliders and
 * a row of obstacles. After that it creates the interface panels, texts, inputs and buttons, and
 * last the player, whose ChallengeGame component receives references to all of them. The small
 * helpers at the end create, parent and equip each GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// The game's scene, built in code as the engine would load it (art and sounds are blank
/// placeholders).
public static class GameScene
{
	/// <summary>
	/// ChallengeGame gets this value in Build, so changing it afterwards does not change the game's
	/// copy.
	/// </summary>
	public static string base_url = "http://127.0.0.1:8080/";

	public static void Build()
	{
		// Layer 8 is named here, and the bullet prefab is placed on it.
		LayerMask.NameLayer(8, "bullet");

		Make("guard", null, 0, 0).AddComponent<Guard>();

		// prefabs

		GameObject bullet = Box(Make("bullet", null, 0, 0), 0.2f, 0.4f);
		bullet.layer = 8;
		// The player's bullet and the letter bullet use move speeds of the same size and opposite
		// sign, 0.1 and -0.1.
		bullet.AddComponent<Bullet>().move_speed = 0.1f;
		Engine.Prefab(bullet);

		GameObject bullet_letter = Box(Make("bullet_letter", null, 0, 0), 0.2f, 0.4f);
		bullet_letter.tag = "bullet_letter";
		bullet_letter.AddComponent<Bullet>().move_speed = -0.1f;
		Engine.Prefab(bullet_letter);

		GameObject letter = Box(Make("letter", null, 0, 0), 1, 1);
		letter.tag = "letter";
		// The letter is scaled by 0.3, so its top child at local y 1/0.3 sits one world unit up,
		// and the spawner at local -2 sits 0.6 down.
		letter.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		letter.AddComponent<TextMesh>();
		letter.AddComponent<Renderer>();
		Letter letter_script = letter.AddComponent<Letter>();
		// Letters are given the letter bullet, not the player's bullet.
		letter_script.prefab_bullet = bullet_letter;
		letter_script.spawner_bullet = Make("spawner_bullet", letter, 0, -2);
		letter_script.top = Box(Make("top", letter, 0, 1 / 0.3f), 1, 1);
		letter_script.top.tag = "letter";
		Engine.Prefab(letter);

		GameObject row = new GameObject("row", typeof(RectTransform));
		// The score text sits 100 units to the right of the name text inside each row.
		Text(Make("text_name", row, 0, 0), "");
		Text(Make("text_score", row, 100, 0), "");
		Engine.Prefab(row);

		// play field

		Box(Make("bullets_end", null, 0, 6), 20, 1);
		// The two bullets_end colliders, each 20 wide, sit at y 6 and y -6.5.
		Box(Make("bullets_end", null, 0, -6.5f), 20, 1);

		GameObject obstacles = Box(Make("obstacles", null, 0, -3), 14, 0.4f);
		// The loop gives five obstacles at x -4, -2, 0, 2 and 4, all sharing the parent's 14 by
		// 0.4 collider at y -3.
		for(int i=-4; i<=4; i+=2)
		{
			GameObject obstacle = Make("obstacle", obstacles, i, 0);
			obstacle.tag = "obstacle";
			obstacle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			obstacle.AddComponent<TextMesh>().text = "#";
			obstacle.AddComponent<Renderer>();
			obstacle.AddComponent<AddBoxToRenderer>();
		}

		// interface

		GameObject panel_menu = Make("panel_menu", null, 0, 0);
		// Only panel_menu, created above, starts active; the other panels start hidden.
		GameObject panel_new = Make("panel_new", null, 0, 0, false);
		GameObject panel_win = Make("panel_win", null, 0, 0, false);
		GameObject panel_win_challenge = Make("panel_win_challenge", null, 0, 0, false);
		GameObject panel_win_training = Make("panel_win_training", null, 0, 0, false);
		GameObject panel_game_over = Make("panel_game_over", null, 0, 0, false);
		GameObject panel_challenge = Make("panel_challenge", null, 0, 0, false);
		GameObject panel_leaderboard = Make("panel_leaderboard", null, 0, 0, false);
		Text(Make("text_welcome", null, 0, 0), "welcome");
		Button("button_new", panel_menu, "new game");

		// The player sits at y -4.5, between the obstacles at -3 and the lower bullets_end at
		// -6.5.
		GameObject player = Box(Make("player", null, 0, -4.5f), 1, 0.6f);
		player.AddComponent<AudioSource>();
		player.AddComponent<Renderer>();
		ChallengeGame game = player.AddComponent<ChallengeGame>();
		game.base_url = base_url;
		game.background = Make("background", null, 0, 0);
		game.prefab_bullet = bullet;
		game.prefab_letter = letter;
		// Both letter prefabs point to the same object.
		game.prefab_letter_new = letter;
		game.prefab_row = row;
		// This is a separate root object from the text_name child inside each row.
		game.text_name = Text(Make("text_name", null, 0, 0), "");
		game.text_timer = Text(Make("text_timer", null, 0, 0), "");
		game.text_lives = Text(Make("text_lives", null, 0, 0), "");
		game.text_win = Text(Make("text_win", panel_win, 0, 0), "");
		game.text_win_challenge = Text(Make("text_win_challenge", panel_win_challenge, 0, 0), "");
		game.text_win_training = Text(Make("text_win_training", panel_win_training, 0, 0), "");
		// These two texts start hidden inside their panels.
		game.text_overlay = Text(Make("text_overlay", panel_win, 0, 0, false), "challenge sent");
		game.text_submitted = Text(Make("text_submitted", panel_win_challenge, 0, 0, false), "score submitted");
		game.text_leaderboard = Text(Make("text_leaderboard", panel_leaderboard, 0, 0), "leaderboard");
		game.text_challenge = Text(Make("text_challenge", panel_challenge, 0, 0), "you are challenged");
		game.hearts = new GameObject[] { Make("heart_1", null, 0, 0), Make("heart_2", null, 0, 0), Make("heart_3", null, 0, 0) };
		game.panel_game_over = panel_game_over;
		game.panel_new = panel_new;
		game.panel_menu = panel_menu;
		game.panel_win = panel_win;
		game.panel_win_challenge = panel_win_challenge;
		game.panel_win_training = panel_win_training;
		game.panel_challenge = panel_challenge;
		game.panel_leaderboard = panel_leaderboard;
		// panel_pause starts hidden, while panel_overlay starts active.
		game.panel_pause = Make("panel_pause", null, 0, 0, false);
		game.panel_overlay = Make("panel_overlay", null, 0, 0);
		game.input_name = Input("input_name", panel_new);
		game.input_name_submit = Input("input_name_submit", panel_win_challenge);
		game.input_text_1 = Input("input_text_1", panel_new);
		game.input_text_2 = Input("input_text_2", panel_new);
		game.input_text_3 = Input("input_text_3", panel_new);
		game.input_text_4 = Input("input_text_4", panel_new);
		game.button_submit = Button("button_submit", panel_win_challenge, "submit");
		game.button_challenge = Button("button_challenge", panel_win, "challenge a friend");
		game.button_challenge_email = Button("button_challenge_email", panel_win, "challenge by email");
		game.button_exit = Button("button_exit", panel_menu, "exit");
		// The exit and new challenge buttons start hidden.
		game.button_exit.SetActive(false);
		game.button_create_challenge = Button("button_create_challenge", panel_game_over, "new challenge");
		game.button_create_challenge.SetActive(false);
		// The sound button starts with an empty label.
		game.button_sound = Button("button_sound", panel_menu, "");
		game.obstacles = obstacles;
		// Each clip has 1 sample, 1 channel, a 44100 Hz rate and no streaming.
		game.audio_tap = AudioClip.Create("audio_tap", 1, 1, 44100, false);
		game.audio_death = AudioClip.Create("audio_death", 1, 1, 44100, false);
		game.audio_lose = AudioClip.Create("audio_lose", 1, 1, 44100, false);
		game.audio_win = AudioClip.Create("audio_win", 1, 1, 44100, false);
		game.audio_hit = AudioClip.Create("audio_hit", 1, 1, 44100, false);
		game.audio_hit_2 = AudioClip.Create("audio_hit_2", 1, 1, 44100, false);
	}

	/// <summary>
	/// The position is set after parenting and is local to the parent, with z always 0; the object
	/// is active unless asked otherwise.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, bool active = true)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static GameObject Box(GameObject go, float width, float height)
	{
		// The same object is returned so the calls can be chained.
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return go;
	}

	static GameObject Text(GameObject go, string text)
	{
		go.AddComponent<Text>().text = text;
		return go;
	}

	static GameObject Button(string name, GameObject parent, string label)
	{
		// A button here is a plain object with a child named "<name> label" carrying the Text; no
		// Button component is added.
		GameObject button = Make(name, parent, 0, 0);
		Text(Make(name + " label", button, 0, 0), label);
		return button;
	}

	static GameObject Input(string name, GameObject parent)
	{
		GameObject input = Make(name, parent, 0, 0);
		// The input is an object at its parent's origin with an InputField added.
		input.AddComponent<InputField>();
		return input;
	}
}
