/*
 * Runs a touch-controlled shooter in which the player ship fires at a grid of letter objects that
 * sweeps sideways and steps down, with lives, a timer and win or loss panels. Game text comes from
 * a server (a default text, or a challenge fetched by uid), from four input fields, or from a
 * built-in fallback string. Most state that must survive a scene reload (replay, fail and training
 * counters, the challenge string, seconds and uid, and mute) lives in PlayerPrefs, and Start reads
 * those flags to decide whether to resume straight into a game. Play runs only while game_over and
 * game_paused are false and Time.timeScale is 1. The other callbacks and button handlers each set
 * those flags and the panels, then either start play or reload the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using ChartboostSDK;

[System.Serializable]
public partial class ChallengeGame : MonoBehaviour
{
	public GameObject background;
	public GameObject prefab_bullet;
	public GameObject prefab_letter;
	public GameObject prefab_letter_new;
	public GameObject prefab_row; // leaderboard row
	public GameObject text_name;
	public GameObject text_timer;
	public GameObject text_lives;
	public GameObject text_win;
	public GameObject text_win_challenge;
	public GameObject text_win_training;
	public GameObject text_overlay;
	public GameObject text_submitted;
	public GameObject text_leaderboard;
	public GameObject text_challenge;
	public GameObject[] hearts;
	public GameObject panel_game_over;
	public GameObject panel_new;
	public GameObject panel_menu;
	public GameObject panel_win;
	public GameObject panel_win_challenge;
	public GameObject panel_win_training;
	public GameObject panel_challenge;
	public GameObject panel_leaderboard;
	public GameObject panel_pause;
	public GameObject panel_overlay;
	public GameObject input_name;
	public GameObject input_name_submit;
	public GameObject input_text_1;
	public GameObject input_text_2;
	public GameObject input_text_3;
	public GameObject input_text_4;
	public GameObject button_submit;
	public GameObject button_challenge;
	public GameObject button_challenge_email;
	public GameObject button_exit;
	public GameObject button_create_challenge;
	public GameObject button_sound;

	public GameObject obstacles;

	public AudioClip audio_tap;
	public AudioClip audio_death;
	public AudioClip audio_lose;
	public AudioClip audio_win;
	public AudioClip audio_hit;
	public AudioClip audio_hit_2;

	/// <summary>
	/// Direction of the current touch: -1 left, 1 right, 0 when no finger is down. Move can also
	/// set it directly.
	/// </summary>
	private float move;
	private float move_speed = 0.2f;
	private float fire_time = 0; // current fire time
	private float fire_interval = 0.5f; // fire each x sec
	private float obstacle_time = 0; // current obstacle fall time
	private float obstacle_interval = 0.01f; // how fast the puzzle falls
	private float obstacle_move = 0.1f; // how much does the puzzle move per fall
	
	private float time; // current time
	private float seconds; // game over time
	
	/// <summary>
	/// Also the index of the next heart to destroy, so hearts must hold at least this many entries.
	/// </summary>
	private int lives = 3;
	
	private bool dying;
	private bool game_over = true;
	private bool game_paused;
	
	private int kill_count;
	
	private bool challenge_received;
	private bool training;
	
	public string base_url = "http://game-server.example/";
	
	/// <summary>
	/// Slots for the letter objects that Update slides as one block; empty slots are skipped by
	/// every loop over it.
	/// </summary>
	private GameObject[] letterobj;
	/// <summary>
	/// Running horizontal offset of the letter block; Update compares it against ±1.5 to decide
	/// when to reverse and drop.
	/// </summary>
	private float letterobj_x;
	private float letterobj_y;
	private int lines;
	/// <summary>
	/// Rows created by the last leaderboard load, kept so the next load can destroy them before
	/// drawing new ones.
	/// </summary>
	private ArrayList leaderboard_rows = new ArrayList();
	
	///
	/// INITIALIZE
	/// 
	
	public virtual void Awake () 
	{
		// cache interstitial video
		
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		
		// hide game provided overlay until cache is complete
		
		panel_overlay.SetActive(true);
	}

	// Use this for initialization
	public virtual IEnumerator Start ()
	{
		// sounds
		
		if(PlayerPrefs.GetInt("muted") == 1)
			button_sound.GetComponentInChildren<Text>().text = "sound: off";
		else
			button_sound.GetComponentInChildren<Text>().text = "sound: on";

		// Start is a coroutine, so everything below the first yield runs only after the server
		// text request finishes; the overlay shown in Awake stays up until then.
		button_exit.SetActive(true);
		
		// preloaded default string provided by server and Android start url
		
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();

		// Fetches the server's default game text, used later by ButtonTraining and as the fallback
		// after a failed challenge load.
		WWW www = new WWW(base_url + "moig.php?action=text");
		yield return www;

		// An empty or failed response is stored as an empty string, which makes ButtonTraining
		// fall back to its built-in text.
		if(!string.IsNullOrEmpty(www.data))
			PlayerPrefs.SetString("default_challenge_string",www.data);
		else
			PlayerPrefs.SetString("default_challenge_string",string.Empty);

		// Hidden here, after the request, so buttons stay blocked while the request is still
		// loading.
		panel_overlay.SetActive(false); // end grey out screen from video cache

		Handheld.StopActivityIndicator();

		
		print("*** ANDROID START " + CustomUrlSchemeAndroid.GetLaunchedUrl(false));

		// android custom url scheme; only launch level if string available
		
		move_speed = 0.08f;
		
		string url = CustomUrlSchemeAndroid.GetLaunchedUrl(true);
		if(url != string.Empty && url != null)
		{
			// Only the scheme prefix is removed, so whatever follows it is passed to LoadChallenge
			// as the uid unchanged.
			url = url.Replace("moig://",string.Empty);
			print("*** URL SCHEME " + url);
			if(url != string.Empty)
				StartCoroutine(LoadChallenge(url));
		}
		
		
		Input.multiTouchEnabled = true;

		// win_training is forced to 1 before it is read below and before ButtonNewGame, which
		// needs it to be 1 to open the new-game panel.
		PlayerPrefs.SetInt("win_training", 1);

		if(PlayerPrefs.GetInt("first_run") != 1)
			PlayerPrefs.SetInt("first_run",1);
		
		
		// Time stays frozen until a path below, or a later button, sets it to 1 together with
		// game_over = false.
		Time.timeScale = 0; // pause game to draw letters
		
		game_over = true;

		// Capacity of 70 letter slots.
		letterobj = new GameObject[70];

		if(PlayerPrefs.GetInt("win_training") == 1)
			GameObject.Find("button_new").GetComponentInChildren<Text>().color = Color.white;
		else
			GameObject.Find("button_new").GetComponentInChildren<Text>().color = Color.gray;
		
		print("*** fail count " + PlayerPrefs.GetInt("fails"));

		// Set by GameOverShow after the third failed challenge. It is cleared before calling
		// ButtonNewGame, because ButtonNewGame would otherwise reload the scene again instead of
		// opening the new-challenge panel.
		if(PlayerPrefs.GetInt("restart_with_challenge") == 1)
		{
			PlayerPrefs.SetInt("restart_with_challenge",0);
			PlayerPrefs.SetInt("win_training", 1);
			ButtonNewGame();
		}
				

		// ButtonReplay sets this flag before reloading. A replay restarts the stored challenge or
		// multiplayer text at once and keeps the fail count; a normal start resets fails to 0 in
		// the else branch.
		if(PlayerPrefs.GetInt("replay") == 1)
		{
			PlayerPrefs.SetInt("replay",0);
			
			// Both modes reuse the challenge_string already in PlayerPrefs, so no server request
			// is made on replay.
			if(PlayerPrefs.GetInt("challenge_received") == 1 || PlayerPrefs.GetInt("multiplayer") == 1)
			{
				panel_menu.SetActive(false);
				DrawText();
				
				if(PlayerPrefs.GetInt("challenge_received") == 1)
					text_name.GetComponent<Text>().text = PlayerPrefs.GetString("challenge_name") + " " + PlayerPrefs.GetString("challenge_seconds") + " sec";
				
				Time.timeScale = 1;
				game_over = false;
			}
			else
			{
				// Neither challenge nor multiplayer means the last game was training, so the
				// training setup is run again.
				text_name.GetComponent<Text>().text = "training";
				ButtonTraining();
			}
		}
		else
			PlayerPrefs.SetInt("fails",0);
	}

	///
	/// UPDATE
	/// 
	
	public virtual void Update () 
	{


		// MOVEMENT TOUCH

		if(Input.touchCount>0) //if there is a finger on the screen
		{ 
			// Only a touch that begins sets the direction, and the direction then holds while any
			// finger stays down. A touch exactly on the centre line leaves the previous direction.
			foreach (Touch touch in Input.touches)
			{
				// Each new touch overwrites move, so with several fingers the latest one to land
				// wins.
				if(touch.phase == TouchPhase.Began)
				{    
					// Screen.width/2 is integer division, e.g. 1081 pixels gives a dividing line
					// at 540.
					if(touch.position.x < Screen.width/2)
						move = -1;
					else if(touch.position.x > Screen.width/2)	
						move = 1;
				}
			}
		}	
		else
			move = 0;

		// Movement, the letter sweep and the timer all stop on game over or pause, but touch input
		// above is still read.
		if(!game_over && !game_paused)
		{
			// MOVEMENT
			
			if(move != 0)
			{
				// Keeps the ship between x -6 and 6; with move_speed 0.08 it can overshoot a limit
				// by up to one step before stopping.
				if(move > 0 && transform.position.x < 6)
				{
					transform.position = new Vector3(transform.position.x + move_speed,transform.position.y,transform.position.z);
					// The background shifts the opposite way by a small fixed amount, giving a
					// slight parallax.
					background.transform.position = new Vector3(background.transform.position.x - 0.01f,background.transform.position.y,background.transform.position.z);
				}
				if(move < 0 && transform.position.x > -6)
				{
					transform.position = new Vector3(transform.position.x - move_speed,transform.position.y,transform.position.z);
					background.transform.position = new Vector3(background.transform.position.x + 0.01f,background.transform.position.y,background.transform.position.z);
				}
			}

			// obstacles left, right and down

			if(obstacle_time > obstacle_interval)
			{
				// Reset without adding this frame's deltaTime, so the sweep can run at most every
				// other frame when the interval is shorter than a frame.
				obstacle_time = 0;

				// max left and right values

				if(letterobj_x > 1.5f || letterobj_x < -1.5f)
				{
					// When the offset has passed ±1.5, the step is reversed and the block drops
					// 0.5. In the same tick it already moves one step back, e.g. x 1.6 becomes 1.5
					// and then heads left.
					obstacle_move = -obstacle_move;

					// move puzzle down

					for(int i=0; i<letterobj.Length; i++)
					{
						// Null slots are skipped, so destroyed letters leave gaps that are never
						// moved.
						if(letterobj[i])
							letterobj[i].transform.position = new Vector3(letterobj[i].transform.position.x,letterobj[i].transform.position.y - 0.5f, letterobj[i].transform.position.z);
					}
					// letterobj_y only records the total drop; nothing here checks it against a
					// floor.
					letterobj_y-=0.5f;
					print(-5 + lines * 1f);
				}

				// move puzzle left and right

				for(int i=0; i<letterobj.Length; i++)
				{
					// Every letter moves by the same step so the block keeps its shape.
					if(letterobj[i])
						letterobj[i].transform.position = new Vector3(letterobj[i].transform.position.x + obstacle_move,letterobj[i].transform.position.y, letterobj[i].transform.position.z);
				}
				// The offset is tracked separately from any letter position, so it stays valid
				// even after letters are destroyed.
				letterobj_x+=obstacle_move;
			}
			else
			{
				// Time.deltaTime is 0 while timeScale is 0, so the sweep is frozen during menus
				// and pauses.
				obstacle_time+=Time.deltaTime;
			}

			text_timer.GetComponent<Text>().text = "you " + time.ToString("0.0") + " sec";
			
			// seconds is copied from time every running frame, so it holds the final time once
			// game_over stops this block.
			time+=Time.deltaTime;
			seconds = time;
		}
		
		// player death
		
		if(dying == true)
		{
			// The fade runs per frame, not per second, so it continues while timeScale is 0. It
			// takes about 21 frames for the alpha to fall below 0 in steps of 0.05.
			Color color = gameObject.GetComponent<Renderer>().material.color;
			color.a -= 0.05f;
			gameObject.GetComponent<Renderer>().material.color = color;

			// After the fade, the ship is made fully visible again and its collider re-enabled,
			// ending the invulnerable period.
			if(gameObject.GetComponent<Renderer>().material.color.a < 0)
			{
				color = gameObject.GetComponent<Renderer>().material.color;
				color.a = 1;
				gameObject.GetComponent<Renderer>().material.color = color;
				gameObject.GetComponent<BoxCollider2D>().enabled = true;
				dying = false;
				
				// The last life freezes time only after the fade, so the death fade still plays
				// behind the game-over panel.
				if(lives == 0)
					Time.timeScale = 0;
			}
		}
		
		// Updated every frame regardless of state, so the label follows lives even on menus.
		text_lives.GetComponent<Text>().text = lives + " lives";

		// Reads PlayerPrefs every frame, so the label stays hidden outside received challenges and
		// training, but not beside panel_new, where a failed load shows "could not load challenge".
		if(PlayerPrefs.GetInt("challenge_received") != 1 && training != true && !panel_new.activeSelf)
			text_name.SetActive(false);
		
		// Training overwrites the name label every frame, so any other text set on it is replaced
		// while training is true.
		if(training == true)
			text_name.GetComponent<Text>().text = "training";
		
	}

	///
	/// UPDATE LATE
	/// 
	
	public virtual void LateUpdate ()
	{
		// Firing only happens during active play, on the same flags as movement.
		if(!game_over && !game_paused)
		{
			// With fire_interval 0.5 a bullet appears roughly every half second of scaled time;
			// the reset frame adds no time.
			if(fire_time > fire_interval)
			{
				fire_time = 0;
				// Firing is automatic; the player only steers.
				Fire();
			}
			else
			{
				fire_time+=Time.deltaTime;
			}
		}
	}
		




	///
	/// SHARE
	/// 
	
	public virtual void Share() {}

	///
	/// MOVE
	/// 
	
	public virtual void Move(float direction)
	{
		// Sets the same direction the touch code uses, but the touch code resets it to 0 on any
		// frame with no finger down.
		move = direction;
	}

	///
	/// FIRE
	/// 
	
	public virtual void Fire()
	{
		// Bullets spawn 0.7 above the ship centre with no rotation.
		Instantiate(prefab_bullet,new Vector3(transform.position.x, transform.position.y + 0.7f, transform.position.z), Quaternion.identity);
	}
	
	///
	/// DECODE TEXT
	/// actions to take once metadata is decoded
	/// 
	
	public virtual void DecodeText(string @string)
	{
		var separator = ":".ToCharArray();
		var separator_array = ",".ToCharArray();	
		 
		string[] each = @string.Split(separator);

		string[] detail = null;
		
		for(int i=0; i<each.Length; i++)
			detail = each[i].Split(separator_array);
	}

	///
	/// LOAD CHALLENGE
	/// load and draw challenge string
	/// 
	
	public virtual IEnumerator LoadChallenge(string uid)
	{
		// The response is split into segments on "|" and each segment into fields on ",".
		var separator = "|".ToCharArray();
		var separator_array = ",".ToCharArray();	

		Handheld.StartActivityIndicator();
		panel_overlay.SetActive(true);

		// The uid is appended as given, without escaping.
		WWW www = new WWW(base_url + "moig.php?action=load&uid=" + uid);
		yield return www;

		Handheld.StopActivityIndicator();
		panel_overlay.SetActive(false);


		// load successful

		if(string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.data) && www.data != "FAILED")
		{
			// The raw response is stored as the game text that DrawText and replays use.
			PlayerPrefs.SetString("challenge_string",www.data);

			// Only the fields of the last segment are kept in c, e.g. "…|42,7" gives c =
			// {"42","7"}.
			string[] eachline = www.data.Split(separator);

			string[] c = null;

			for(int i=0; i<eachline.Length; i++)
				c = eachline[i].Split(separator_array);

			print("*** CHALLENGE " + www.data);

			// challenge_seconds is stored as a string here, which Kill and SubmitScore later read
			// with GetString. int.Parse on the second field throws if that field is not numeric.
			PlayerPrefs.SetString("challenge_seconds",c[0]);
			// The count is the number of kills that Kill compares against to end the game.
			PlayerPrefs.SetInt("challenge_count",int.Parse(c[1]));
			PlayerPrefs.SetString("challenge_uid",uid);

			panel_new.SetActive(false);
			DrawText();
			Time.timeScale = 1;
			game_over = false; // play game
			challenge_received = true;
			PlayerPrefs.SetInt("challenge_received",1);
		}


		// load failed or empty

		else
		{
			// On failure the default server text becomes the game text, and the new-game panel
			// opens with a grey error label.
			PlayerPrefs.SetString("challenge_string",PlayerPrefs.GetString("default_challenge_string"));
			text_name.GetComponent<Text>().color = Color.gray;
			text_name.SetActive(true);
			text_name.GetComponent<Text>().text = "could not load challenge";
			panel_new.SetActive(true);
			panel_menu.SetActive(false);
			game_over = true;
			GameObject.Find("text_welcome").active = false;
		}
	}
	
	///
	/// CREATE CHALLENGE
	/// gets uid from server to make a challenge url
	/// 
	
	public virtual IEnumerator CreateChallenge(string type)
	{
		Handheld.StartActivityIndicator();
		panel_overlay.SetActive(true);

		print(base_url + "moig.php?action=challenge&name=" + WWW.EscapeURL(PlayerPrefs.GetString("challenge_name")) + "&seconds=" + PlayerPrefs.GetInt("challenge_seconds").ToString() + "&data=" + PlayerPrefs.GetString("challenge_data"));
		// The name is URL-escaped, but challenge_data is sent as stored. challenge_seconds is read
		// as an int, which Kill writes after a training or own-text win.
		WWW www = new WWW(base_url + "moig.php?action=challenge&name=" + WWW.EscapeURL(PlayerPrefs.GetString("challenge_name")) + "&seconds=" + PlayerPrefs.GetInt("challenge_seconds").ToString() + "&data=" + PlayerPrefs.GetString("challenge_data"));
		yield return www;

		print("*** RESPONSE " + www.data);

		Handheld.StopActivityIndicator();
		
		// A non-empty response without an error is the challenge path, appended to base_url to form
		// the shared link; on a failed or empty one the overlay goes, so the buttons work again.
		if(string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.data))
		{
			var message = "Dortevik-G challenge from " + PlayerPrefs.GetString("challenge_name");
			// The server's response body is treated as a path under base_url to form the shared
			// link.
			var url = base_url + www.data;
			
			// For "social" and "email" the overlay stays up until FinishedSharing runs from the
			// share view callback.
			if(type == "social")
			{
				ShareSheet share_sheet = new ShareSheet();
				
				share_sheet.Text = message;
				share_sheet.URL = url;
				
				// ios point at last
				NPBinding.UI.SetPopoverPointAtLastTouchPosition();
				
				// android callback
				NPBinding.Sharing.ShowView(share_sheet,result => FinishedSharing(result));
				
				
			}
			if(type == "email")
			{
				MailShareComposer mail_composer = new MailShareComposer();
				
				mail_composer.Subject = message;
				mail_composer.Body = url;
				
				// The challenge message is the subject and the link is the whole body.
				NPBinding.Sharing.ShowView(mail_composer,result => FinishedSharing(result));
			}
		}
		else
			panel_overlay.SetActive(false);
	}
	
	///
	/// SHARING CALLBACK
	/// 
	
	public virtual void FinishedSharing(object message)
	{
		print("finished sharing " + message);
		// Removing the overlay here is what re-enables the buttons after a share attempt.
		panel_overlay.SetActive(false);
	}
	
	///
	/// NOTIFICATION MANAGER CALLBACK
	/// 
	
	public virtual void OnFinishedPostToService(object message)
	{
		print("OnFinishedPostToService '" + message.ToString() + "'");
		
		// A "CLOSED" result reloads the scene through ButtonRestart; any other result is treated
		// as sent.
		if(message.ToString() == "CLOSED")
		{
			print("challenge cancelled");
			
			ButtonRestart();
			
		}
		else
		{
			print("challenge sent");
			
			// Hiding both challenge buttons stops the same result from being sent twice.
			text_overlay.SetActive(true);
			panel_overlay.SetActive(false);
			button_challenge.SetActive(false);
			button_challenge_email.SetActive(false);
		}
	}
	
	///
	/// OPEN WITH URL
	/// 
	
	public virtual void OnOpenWithUrl(string url)
	{
		url = url.Substring(url.Length - 8);
		print("OnOpenWithUrl " + url);
		StartCoroutine(LoadChallenge(url));
	}






	
	///
	/// COLLISION DETECTION
	/// 
	
	public virtual void OnTriggerEnter2D(Collider2D collider)
	{
		// Only letter bullets hurt the ship.
		if(collider.tag == "bullet_letter" && !dying && !game_over)
		{
			PlaySound(audio_death);
			
			lives--;
			// lives is decremented before indexing, so hearts must hold at least the starting
			// lives (3). The dying flag and the disabled collider stop a second hit from counting
			// during the fade, and game_over stops bullets still flying once the game has ended.
			Destroy(hearts[lives]);
			dying = true;
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			
			// The game-over panel appears at once; Update freezes time after the fade.
			if(lives == 0)
				GameOverShow();
		}
	}
	
	///
	/// GAME OVER
	/// 
	
	public virtual void GameOverShow()
	{
		PlaySound(audio_lose);
		
		game_over = true;
		panel_game_over.SetActive(true);

		// Fails are counted only for received challenges; training and own games never reach the
		// ad here.
		if(PlayerPrefs.GetInt("challenge_received") == 1)
		{
			// show ad on 3rd death

			PlayerPrefs.SetInt("fails",PlayerPrefs.GetInt("fails") + 1);
			
			// The third loss triggers it, e.g. fails going 1, 2, 3. Replays keep the count because
			// Start resets it only on a normal launch.
			if(PlayerPrefs.GetInt("fails") > 2)
			{
				ShowAd();
				button_create_challenge.SetActive(true);
				PlayerPrefs.SetInt("replay",0);
				// On the next scene start this makes Start open the new-challenge panel instead of
				// replaying.
				PlayerPrefs.SetInt("restart_with_challenge",1);
			}
		}
	}
	
	///
	/// KILL
	/// 
	
	public virtual void Kill()
	{
		// Called once per destroyed letter; the count lives only in this scene and starts at 0
		// after each reload.
		kill_count++;
		
		print("*** kill seconds " + seconds + ", " + PlayerPrefs.GetString("challenge_seconds"));
		
		// Equality means the win fires exactly on the challenge_count-th kill.
		if(kill_count == PlayerPrefs.GetInt("challenge_count"))
		{
			game_over = true;
			Time.timeScale = 0;
			
			// Each branch stores the time for the next step: training and own games as an int for
			// CreateChallenge, received challenges as a string for SubmitScore and replays.
			if(training)
			{
				PlaySound(audio_win);

				panel_win_training.SetActive(true);
				text_win_training.GetComponent<Text>().text = seconds.ToString("0.0") + " seconds";
				PlayerPrefs.SetInt("win_training",1);
				// The int cast truncates, e.g. 41.7 seconds is stored as 41.
				PlayerPrefs.SetInt("challenge_seconds",(int)seconds);
			}
			else if(PlayerPrefs.GetInt("challenge_received") == 1)
			{
				// challenge_seconds is a string from LoadChallenge here, so the new time is stored
				// as a string too and a replay can parse it again.
				if(seconds < int.Parse(PlayerPrefs.GetString("challenge_seconds")))
				{
					panel_win_challenge.SetActive(true);
					text_win_challenge.GetComponent<Text>().text = seconds.ToString("0.0") + " seconds";
					PlayerPrefs.SetString("challenge_seconds",((int)seconds).ToString());
					PlaySound(audio_win);
				}
				else
					GameOverShow();
			}
			else
			{
				panel_win.SetActive(true);
				text_win.GetComponent<Text>().text = seconds.ToString("0.0") + " seconds";
				// The time stored here is the seconds value CreateChallenge sends with the new
				// challenge.
				PlayerPrefs.SetInt("challenge_seconds",(int)seconds);
				PlaySound(audio_win);
			}
		}
	}
	
	///
	/// SUBMIT SCORE
	/// submit score to server
	/// 
	
	public virtual IEnumerator SubmitScore(string name)
	{
		// A blank or whitespace name sends nothing and gives no feedback.
		if(name.Trim() != string.Empty)
		{
			Handheld.StartActivityIndicator();
			panel_overlay.SetActive(true);

			// seconds is read as the string Kill writes in the received-challenge branch; the uid
			// is the one stored by LoadChallenge.
			WWW www = new WWW(base_url + "moig.php?action=submit&name=" + WWW.EscapeURL(name.Trim()) + "&seconds=" + PlayerPrefs.GetString("challenge_seconds") + "&characters=" + PlayerPrefs.GetInt("challenge_count").ToString() + "&uid=" + PlayerPrefs.GetString("challenge_uid"));
			yield return www;
			
			Handheld.StopActivityIndicator();
			panel_overlay.SetActive(false);
			
			// On failure the submit controls stay visible so the player can try again.
			if(string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.data))
			{
				input_name_submit.SetActive(false);
				button_submit.SetActive(false);
				text_submitted.SetActive(true);
			}
		}
	}
	
	///
	/// LEADERBOARD
	/// 
	
	public virtual IEnumerator LoadLeaderboard()
	{
		string[] detail_array = null;
		
		int eachline_length = 0;
		
		char[] eachline_separator = "|".ToCharArray();
		char[] row_separator = ",".ToCharArray();

		Handheld.StartActivityIndicator();
		panel_overlay.SetActive(true);

		// remove the rows of an earlier load

		foreach(GameObject old_row in leaderboard_rows)
			Destroy(old_row);
		// Clearing before the request means a failed load shows an empty board rather than stale
		// rows.
		leaderboard_rows.Clear();

		// fetch leaderboard
		
		WWW www = new WWW(base_url + "moig.php?action=leaderboard&uid=" + PlayerPrefs.GetString("challenge_uid"));
		yield return www;

		Handheld.StopActivityIndicator();
		panel_overlay.SetActive(false);


		// Only a non-null error is treated as failure; an empty body is treated the same way and
		// draws no rows.
		if(www.error == null && www.data != string.Empty)
		{
			print(www.data);
			
			// Each "|"-separated line is one match: name, seconds, opponent name, opponent
			// seconds.
			string[] response_eachline = www.data.Split(eachline_separator);
			
			eachline_length = response_eachline.Length;
			
			GameObject row = null;
			
			for(int i=0; i<eachline_length; i++)
			{
				// split row into array
				
				detail_array = response_eachline[i].Split(row_separator);
				
				// Lines with any other field count are skipped, but i still advances, so a skipped
				// line leaves a gap in the layout.
				if(detail_array.Length == 4)
				{
					row = Instantiate(prefab_row,panel_leaderboard.transform.position,panel_leaderboard.transform.rotation);
					// Passing false keeps the prefab's local layout instead of preserving its
					// world position under the panel.
					row.transform.SetParent(panel_leaderboard.transform,false);
					leaderboard_rows.Add(row);

					Vector3 position = row.GetComponent<RectTransform>().localPosition;
					position.x = 0;
					row.GetComponent<RectTransform>().localPosition = position;

					position = row.GetComponent<RectTransform>().localPosition;
					position.y = 0;
					row.GetComponent<RectTransform>().localPosition = position;

					position = row.GetComponent<RectTransform>().localPosition;
					// The net local y is 130 - 30*(i+1), e.g. i=0 gives 100 and i=1 gives 70.
					position.y = position.y - (30 * (i + 1) - 130);
					row.GetComponent<RectTransform>().localPosition = position;

					string row_name = string.Empty;
					string row_score = string.Empty;

					// The lower time is the winner, e.g. "ann,12.5,bob,14" shows "ann beat bob"
					// and "12.5 sec". float.Parse throws on a non-numeric time.
					if(float.Parse(detail_array[1]) < float.Parse(detail_array[3]))
					{
						row_name = detail_array[0] + " <b>beat</b> " + detail_array[2];
						row_score = detail_array[1];
					}
					else
					{
						row_name = detail_array[2] + " <b>beat</b> " + detail_array[0];
						row_score = detail_array[3];
					}

					row.transform.FindChild("text_name").GetComponent<Text>().text = row_name;
					row.transform.FindChild("text_score").GetComponent<Text>().text = row_score + " sec";
				}
			}
		}
	}
	
	///
	/// BUTONS
	/// methods called by buttons and input
	/// 
	
	public virtual void ButtonReplay()
	{
		PlayButtonSound();
		// The scene reload wipes all fields, so Start reads these PlayerPrefs flags to resume the
		// same game.
		PlayerPrefs.SetInt("replay",1);
		PlayerPrefs.SetInt("restart_with_challenge",0);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void ButtonRestart()
	{
		PlayButtonSound();
		
		// Clearing both flags makes the reloaded scene start at the menu.
		PlayerPrefs.SetInt("replay",0);
		PlayerPrefs.SetInt("restart_with_challenge",0);
		
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void ButtonStart()
	{
		PlayButtonSound();

		// Only the name is trimmed; the four lines are joined as typed, each ending in a newline.
		string challenge_name = input_name.GetComponent<InputField>().text.Trim();
		string challenge_string;

		challenge_string = input_text_1.GetComponent<InputField>().text + "\n" +
			input_text_2.GetComponent<InputField>().text + "\n" +
			input_text_3.GetComponent<InputField>().text + "\n" +
			input_text_4.GetComponent<InputField>().text + "\n";

		// The game starts only with a non-empty name and at least one non-whitespace character
		// across the four lines.
		if(challenge_name != "" && challenge_string.Trim() != "")
		{
			PlayerPrefs.SetString("challenge_name",challenge_name);
			PlayerPrefs.SetString("challenge_string",challenge_string);

			panel_new.SetActive(false);
			DrawText();
			Time.timeScale = 1;
			game_over = false; // play game
		}
	}
	
	public virtual void ButtonStartBack()
	{
		PlayButtonSound();
		
		panel_new.SetActive(false);
		panel_menu.SetActive(true);
		Time.timeScale = 0;
	}
	
	public virtual void ButtonNewGame()
	{
		// LoadLevel does not stop this method, so the checks below still run in the current scene.
		if(PlayerPrefs.GetInt("restart_with_challenge") == 1)
			Application.LoadLevel(Application.loadedLevel);


		PlayButtonSound();
		
		// New games are gated on win_training, which Start sets to 1 on every launch.
		if(PlayerPrefs.GetInt("win_training") == 1)
		{
			text_name.SetActive(false);

			PlayerPrefs.SetInt("challenge_received",0);
			panel_menu.SetActive(false);
			panel_new.SetActive(true);
			// Marks the game as multiplayer so a replay restarts this text instead of training.
			PlayerPrefs.SetInt("multiplayer",1);
			PlayerPrefs.SetString("challenge_seconds",string.Empty);
		}
	}
	
	public virtual void ButtonChallenge(string type)
	{
		PlayButtonSound();
		StartCoroutine(CreateChallenge(type));
	}
	
	public virtual void ButtonSubmitScore()
	{
		PlayButtonSound();
		string name = input_name_submit.GetComponent<InputField>().text;
		StartCoroutine(SubmitScore(name));
	}
		
	public virtual void ButtonLeaderboard()
	{
		PlayButtonSound();
		
		panel_leaderboard.SetActive(true);
		StartCoroutine(LoadLeaderboard());
	}
	
	public virtual void ButtonLeaderboardOK()
	{
		PlayButtonSound();
		panel_leaderboard.SetActive(false);
	}
	
	public virtual void ButtonTraining()
	{
		PlayButtonSound();

		// Shows an ad every third training start, e.g. counts 1, 2, 3, with the counter reset at
		// 3.
		PlayerPrefs.SetInt("training_count",PlayerPrefs.GetInt("training_count") + 1);
		if(PlayerPrefs.GetInt("training_count") > 2)
		{
			PlayerPrefs.SetInt("training_count",0);
			ShowAd();
		}

		PlayerPrefs.SetInt("fails",0);
		PlayerPrefs.SetInt("challenge_received",0);
		panel_menu.SetActive(false);
		PlayerPrefs.SetString("challenge_name","training");
		text_name.GetComponent<Text>().text = "training";
		text_name.SetActive(true);
		PlayerPrefs.SetString("challenge_name","training");

		// The server default is preferred; if it was empty, a built-in two-line text is used.
		if(PlayerPrefs.GetString("default_challenge_string") != string.Empty)
			PlayerPrefs.SetString("challenge_string",PlayerPrefs.GetString("default_challenge_string"));
		else
			PlayerPrefs.SetString("challenge_string","我們為了和平來到這裡\n別開槍\n");

		// training is set after DrawText, so Update's label handling sees training only from the
		// next frame on.
		DrawText();
		Time.timeScale = 1;
		game_over = false; // play game
		training = true;
		PlayerPrefs.SetInt("multiplayer",0);
	}
	
	public virtual void ButtonChallengeStart()
	{
		PlayButtonSound();

		// Starts the challenge whose text is already stored, e.g. from LoadChallenge, and marks it
		// received so losses count toward the fail-ad threshold.
		panel_challenge.SetActive(false);
		panel_new.SetActive(false);
		panel_menu.SetActive(false);
		DrawText();
		Time.timeScale = 1;
		game_over = false; // play game
		challenge_received = true;
		PlayerPrefs.SetInt("challenge_received",1);
	}

	public virtual void ButtonPause()
	{
		PlayButtonSound();
		// Freezing time stops bullets and physics, while game_paused stops the Update and
		// LateUpdate game logic.
		Time.timeScale = 0;
		panel_pause.SetActive(true);
		game_paused = true;
	}

	public virtual void ButtonPauseResume()
	{
		PlayButtonSound();
		Time.timeScale = 1;
		panel_pause.SetActive(false);
		game_paused = false;
	}

	public virtual void ButtonPauseExit()
	{
		PlayButtonSound();
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void ShowAd()
	{
		print("*** SHOW AD");
		
		// If no ad is cached, this call shows nothing and only caches one for a later call.
		if(Chartboost.hasInterstitial(CBLocation.HomeScreen))
		{ 
			// Show the interstitial
			Chartboost.showInterstitial(CBLocation.HomeScreen);
			print("*** SHOW INTERSTITIAL");
		}
		else
		{
			// Cache another interstitial for future use
			Chartboost.cacheInterstitial(CBLocation.HomeScreen);
			print("*** CACHE INTERSTITIAL");
		}
	}
	
	public virtual void ButtonExit()
	{
		PlayButtonSound();
		Application.Quit();
	}
	
	public virtual void GameOver()
	{
		// Unlike GameOverShow, this freezes time itself and always tries an ad, without touching
		// the fail count.
		game_over = true;
		panel_game_over.SetActive(true);
		Time.timeScale = 0;

		ShowAd();
	}

	public virtual IEnumerator ShowAdDelayed()
	{
		// WaitForSeconds uses scaled time, so these delays stall while timeScale is 0. Ads are
		// tried about 10 and then 30 seconds after the start.
		yield return new WaitForSeconds(10f);
		ShowAd();
		yield return new WaitForSeconds(20f);
		ShowAd();
	}

	public virtual void ButtonSound()
	{
		PlayButtonSound();

		// The button label is the toggle's state; the muted pref follows it and is read by
		// PlaySound on each call.
		if(button_sound.GetComponentInChildren<Text>().text == "sound: off")
		{
			button_sound.GetComponentInChildren<Text>().text = "sound: on";
			PlayerPrefs.SetInt("muted",0);
		}
		else
		{
			button_sound.GetComponentInChildren<Text>().text = "sound: off";
			PlayerPrefs.SetInt("muted",1);
		}
	}
	
	///
	/// SOUND EFFECTS
	/// 
	
	public virtual void PlayButtonSound()
	{
		PlaySound(audio_tap);
	}
	
	public virtual void PlayHitSound()
	{
		PlaySound(audio_hit);
	}
	
	public virtual void PlayHitObstacleSound()
	{
		PlaySound(audio_hit_2);
	}
	
	public virtual void PlaySound(AudioClip audio)
	{
		// Needs an AudioSource on this object; muting skips the sound but not the caller's other
		// steps.
		if(PlayerPrefs.GetInt("muted") != 1)
			GetComponent<AudioSource>().PlayOneShot(audio);
	}
	
	public virtual void Main () {}
}
