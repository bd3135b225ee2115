using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
	static Letter[] Letters() { return Object.FindObjectsOfType<Letter>(); }

	static string NewChallenge(string data, int seconds)
	{
		// The reply is the new challenge's uid. ann, the creator, comes first on its leaderboard,
		// as in "ann,100,bob,0".
		return Play.Get("action=challenge&name=ann&seconds=" + seconds + "&data=" + data);
	}

	// The ad cache outlasts a scene: ShowAd until it caches one, once more to show it, then a
	// fresh load with nothing cached.
	static ChallengeGame LoadWithNoAdCached()
	{
		var game = Play.Load();
		while(!Play.Output(game.ShowAd).Contains("*** CACHE INTERSTITIAL")) {}
		game.ShowAd();
		return Play.Load();
	}

	[Fact]
	public void StartUp_CachesAnAd_SetsTheSoundLabel_AndTakesTheServersText()
	{
		var game = LoadWithNoAdCached();
		// Seeing a show right after a fresh load means start-up itself cached the ad.
		Assert.Contains("*** SHOW INTERSTITIAL", Play.Output(game.ShowAd));
		Assert.Equal("sound: on", Play.Text("button_sound label"));
		Assert.Equal("AB\n", PlayerPrefs.GetString("default_challenge_string"));
		Assert.True(Play.Shown("panel_menu") && Play.Shown("button_exit"));
		Assert.False(Play.Shown("panel_overlay"));
		// The menu holds the game at time scale 0.
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Training_DrawsTheServersText_AndIsWonByShooting()
	{
		Play.Load().ButtonTraining();
		// "AB\n" draws two letters, none for the newline.
		Assert.Equal(2, Play.Letters);
		Assert.Equal("training", Play.Text("text_name"));
		// The round reaches the training win panel without any input from the test.
		Assert.True(Play.RunUntil(() => Play.Shown("panel_win_training")));
		Assert.EndsWith(" seconds", Play.Text("text_win_training"));
	}

	[Fact]
	public void Training_FallsBackToItsOwnText_AndEveryThirdStartShowsAnAd()
	{
		var game = Play.Load();
		// An empty stored text makes training fall back to its own text, which draws 13 letters
		// below.
		PlayerPrefs.SetString("default_challenge_string", string.Empty);
		// The first two starts show no ad and the third does. After that, training_count is back
		// at 0.
		Assert.DoesNotContain("SHOW AD", Play.Output(() => { game.ButtonTraining(); game.ButtonTraining(); }));
		Assert.Contains("*** SHOW AD", Play.Output(game.ButtonTraining));
		// Letters are counted one frame after the start.
		Engine.RunFrames(1);
		Assert.Equal(13, Play.Letters);
		Assert.Equal(0, PlayerPrefs.GetInt("training_count"));
	}

	[Fact]
	public void Play_TouchMovesThePlayer_ItFires_AndTheLettersMarchAndDrop()
	{
		var game = Play.Load();
		game.ButtonTraining();
		// A touch at (100, 100) held for 10 frames moves the player left of x = -0.5. Once the
		// touch is released, x stays put over the next 60 frames.
		UnityEngine.Input.SetTouches(new Vector2(100, 100));
		Engine.RunFrames(10);
		UnityEngine.Input.SetTouches();
		float x = game.transform.position.x;
		Assert.True(x < -0.5f);
		Engine.RunFrames(60);
		Assert.Equal(x, game.transform.position.x);
		Assert.NotEmpty(Object.FindObjectsOfType<Bullet>());
		// After 70 frames every letter stands at y = 3.5, checked to 3 decimals.
		Assert.All(Letters(), letter => Assert.Equal(3.5f, letter.transform.position.y, 3));
	}

	[Fact]
	public void Letter_Hit_LosesHitpoints_AndRecoloursByType()
	{
		Play.Load().ButtonTraining();
		var letter = Letters()[0];
		// With type 4 and 3 hitpoints, one hit leaves 2 hitpoints and a green channel of 174/255.
		// A second hit gives a blue channel of 240.
		letter.type = 4;
		letter.hitpoints = 3;
		letter.Hit();
		Assert.Equal(2, letter.hitpoints);
		Assert.Equal(174, (int)Math.Round(letter.GetComponent<TextMesh>().color.g * 255));
		letter.Hit();
		Assert.Equal(240, (int)Math.Round(letter.GetComponent<TextMesh>().color.b * 255));
	}

	[Fact]
	public void Obstacles_StopBullets_AndOnlyThePlayersBulletsBreakThem()
	{
		var game = Play.Load();
		game.ButtonTraining();
		Engine.RunFrames(1);
		// Each obstacle is counted by its AddBoxToRenderer. A letter's bullet at y = -2.5 leaves
		// all 5. The player's bullet at y = -3.5 then breaks one, leaving 4.
		Object.Instantiate(Letters()[0].prefab_bullet, new Vector3(2, -2.5f, 0), Quaternion.identity);
		Engine.RunFrames(10);
		Assert.Equal(5, Object.FindObjectsOfType<AddBoxToRenderer>().Length);
		Object.Instantiate(game.prefab_bullet, new Vector3(2, -3.5f, 0), Quaternion.identity);
		Engine.RunFrames(10);
		Assert.Equal(4, Object.FindObjectsOfType<AddBoxToRenderer>().Length);
	}

	[Fact]
	public void Letters_FireBack_OnlyWhileNoTopOverlapsThem()
	{
		var game = Play.Load();
		game.ButtonNewGame();
		Play.Type("input_name", "bob");
		Play.Type("input_text_1", "A");
		Play.Type("input_text_2", "B");
		game.ButtonStart();
		// B's top covers A. The player stands aside and no obstacle ends the round, so both
		// letters live longer than the longest fire interval (7 seconds).
		game.transform.position = new Vector3(-6, -4.5f, 0);
		Object.Destroy(GameObject.Find("obstacles"));
		var lower = Letters().Single(l => l.GetComponent<TextMesh>().text == "B");
		// Each letter bullet is counted once, the first frame it is seen. Bullets above B's
		// position count as A's shots.
		var seen = new HashSet<Bullet>();
		int upper_shots = 0, lower_shots = 0;
		// At 60 frames per second, which ShowAdDelayed_ShowsAnAdAfterTenScaledSeconds bears out,
		// 480 frames is 8 seconds, past the 7-second interval.
		for(int frame=0; frame<480; frame++)
		{
			Engine.RunFrames(1);
			foreach(var bullet in Object.FindObjectsOfType<Bullet>().Where(b => b.tag == "bullet_letter" && seen.Add(b)))
				if(bullet.transform.position.y > lower.transform.position.y) upper_shots++; else lower_shots++;
		}
		// A, covered by B's top, never fires, while B fires at least once.
		Assert.Equal(0, upper_shots);
		Assert.NotEqual(0, lower_shots);
	}

	[Fact]
	public void LetterBullets_TakeAHeartEach_AndTheThirdEndsTheGame()
	{
		var game = Play.Load();
		game.ButtonTraining();
		for(int lives=2; lives>=0; lives--)
		{
			// Each bullet starts 0.3 above the player and takes one heart within a frame, so 2, 1
			// and then 0 heart_ objects remain.
			Object.Instantiate(Letters()[0].prefab_bullet, game.transform.position + new Vector3(0, 0.3f, 0), Quaternion.identity);
			Engine.RunFrames(1);
			Assert.Equal(lives, Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("heart_")));
			// The player's collider must come back on within 40 frames before the next bullet.
			Assert.True(Play.RunUntil(() => game.GetComponent<BoxCollider2D>().enabled, 40));
		}
		Assert.True(Play.Shown("panel_game_over"));
		Assert.Equal(0f, Time.timeScale);
		// A bullet still flying once the game has ended takes no more lives.
		string output = Play.Output(() =>
		{
			Object.Instantiate(Letters()[0].prefab_bullet, game.transform.position + new Vector3(0, 0.3f, 0), Quaternion.identity);
			Engine.RunFrames(2);
		});
		Assert.DoesNotContain("Exception", output);
		Assert.Equal("0 lives", Play.Text("text_lives"));
	}

	[Fact]
	public void LettersReachingTheObstacles_EndTheGame_WithAnAd()
	{
		Play.Load().ButtonTraining();
		string output = Play.Output(() =>
		{
			// A letter placed on the obstacles' position ends the round within one frame.
			Letters()[0].transform.position = GameObject.Find("obstacles").transform.position;
			Engine.RunFrames(1);
		});
		Assert.True(Play.Shown("panel_game_over"));
		Assert.Contains("*** SHOW AD", output);
	}

	[Fact]
	public void FailedChallenges_AreCounted_AndFromTheThirdAnAdAndARestartIntoANewChallenge()
	{
		var game = Play.Load();
		// Without challenge_received, a game over counts no fail.
		game.GameOverShow();
		Assert.Equal(0, PlayerPrefs.GetInt("fails"));
		PlayerPrefs.SetInt("challenge_received", 1);
		// Each game over of a received challenge counts one fail. The first two leave the create
		// button hidden, and the third shows an ad and the button.
		game.GameOverShow();
		game.GameOverShow();
		Assert.False(Play.Shown("button_create_challenge"));
		Assert.Contains("*** SHOW AD", Play.Output(game.GameOverShow));
		Assert.Equal(3, PlayerPrefs.GetInt("fails"));
		Assert.True(Play.Shown("button_create_challenge"));
		game.ButtonNewGame();
		// Three frames after a new game, panel_new is up and restart_with_challenge is cleared.
		Engine.RunFrames(3);
		Assert.True(Play.Shown("panel_new"));
		Assert.Equal(0, PlayerPrefs.GetInt("restart_with_challenge"));
	}

	[Fact]
	public void OwnChallenge_OpensPanelNew_StartsWithANameAndText_AndBackReturnsToTheMenu()
	{
		var game = Play.Load();
		game.ButtonNewGame();
		Assert.True(Play.Shown("panel_new") && !Play.Shown("panel_menu"));
		game.ButtonStartBack();
		Assert.True(Play.Shown("panel_menu") && !Play.Shown("panel_new"));
		Play.StartOwn("bob", "HI");
		Assert.False(Play.Shown("panel_new"));
		Assert.Equal(2, Play.Letters);
		Assert.Equal(2, PlayerPrefs.GetInt("challenge_count"));
		// The stored data is the text followed by four newlines, URL-encoded as %0A. The server
		// later returns it as "HI\n\n\n\n".
		Assert.Equal("HI%0A%0A%0A%0A", PlayerPrefs.GetString("challenge_data"));
	}

	[Theory]
	[InlineData("", "HI")]
	[InlineData("bob", " ")]
	public void ButtonStart_RefusesAnEmptyNameOrText(string name, string text)
	{
		Play.Load();
		Play.StartOwn(name, text);
		Assert.True(Play.Shown("panel_new"));
		Assert.Equal(0, Play.Letters);
	}

	[Fact]
	public void WonRound_IsSentAsAChallenge_AndItsLinkShared()
	{
		var game = Play.Load();
		Play.StartOwn("bob", "HI");
		// At 60 frames per second, 70 frames is about 1.17 seconds, stored as 1 in
		// challenge_seconds.
		Engine.RunFrames(70);
		game.Kill();
		Assert.False(Play.Shown("panel_win"));
		game.Kill();
		Assert.True(Play.Shown("panel_win"));
		Assert.Equal(1, PlayerPrefs.GetInt("challenge_seconds"));

		// A failed request takes the overlay away, so the buttons work again.
		game.base_url = "http://127.0.0.1:1/";
		game.ButtonChallenge("social");
		Engine.RunFrames(2);
		Assert.False(Play.Shown("panel_overlay"));
		game.base_url = Play.Url;

		string output = Play.Output(() => { game.ButtonChallenge("social"); Engine.RunFrames(2); });
		// The share line ends with the server URL and an 8-character uid of capitals and digits.
		// The uid is then looked up on the server.
		string uid = Regex.Match(output, "share sheet: .* from bob " + Regex.Escape(Play.Url) + "([A-Z0-9]{8})").Groups[1].Value;
		Assert.Equal("HI\n\n\n\n|1,2", Play.Get("action=load&uid=" + uid));
		Assert.Contains("finished sharing CLOSED", output);
		Assert.False(Play.Shown("panel_overlay"));

		output = Play.Output(() => { game.ButtonChallenge("email"); Engine.RunFrames(2); });
		Assert.Matches("mail: .* from bob / " + Regex.Escape(Play.Url) + "[A-Z0-9]{8}", output);
	}

	[Fact]
	public void OnFinishedPostToService_MarksTheChallengeSent_OrRestartsWhenClosed()
	{
		var game = Play.Load();
		Play.StartOwn("bob", "HI");
		Play.KillAll();
		// SENT keeps the overlay text up and hides both challenge buttons. CLOSED returns to the
		// menu one frame later.
		game.OnFinishedPostToService("SENT");
		Assert.True(Play.Shown("text_overlay"));
		Assert.False(Play.Shown("button_challenge") || Play.Shown("button_challenge_email"));
		game.OnFinishedPostToService("CLOSED");
		Engine.RunFrames(1);
		Assert.True(Play.Shown("panel_menu") && !Play.Shown("panel_win"));
	}

	[Fact]
	public void OpenedChallenge_IsLoadedByItsUid_AndBeaten()
	{
		string uid = NewChallenge("XY", 100);
		var game = Play.Load();
		game.OnOpenWithUrl("moig://" + uid);
		Engine.RunFrames(1);
		Assert.Equal(8, Play.Letters); // "XY|100,2"
		Assert.Equal("100", PlayerPrefs.GetString("challenge_seconds"));
		Assert.Equal(uid, PlayerPrefs.GetString("challenge_uid"));
		// A loaded challenge runs at time scale 1.
		Assert.Equal(1f, Time.timeScale);
		Play.KillAll();
		Assert.True(Play.Shown("panel_win_challenge"));
	}

	[Fact]
	public void ChallengeNotBeaten_IsAFailedChallenge()
	{
		// A 0-second challenge cannot be beaten, so killing every letter ends in game over and one
		// counted fail.
		Play.Load("moig://" + NewChallenge("XY", 0));
		Play.KillAll();
		Assert.True(Play.Shown("panel_game_over"));
		Assert.False(Play.Shown("panel_win_challenge"));
		Assert.Equal(1, PlayerPrefs.GetInt("fails"));
	}

	[Fact]
	public void LaunchUrl_LoadsTheChallengeAtStart_AndButtonChallengeStartStartsIt()
	{
		var game = Play.Load("moig://" + NewChallenge("XY", 100));
		Assert.Equal(8, Play.Letters);
		// Asking for the launch URL again gives null once loading has used it.
		Assert.Null(CustomUrlSchemeAndroid.GetLaunchedUrl(false));
		game.ButtonRestart();
		// The restart reloads the scene, so the calls below go through Play.Game.
		Engine.RunFrames(3);
		// The loaded challenge is kept, its letters are gone, panels are up and the round stands.
		Play.Game.ButtonNewGame();
		Play.Game.panel_challenge.SetActive(true);
		Assert.Equal(0, Play.Letters);
		Assert.Equal(0, PlayerPrefs.GetInt("challenge_received"));
		Play.Game.ButtonChallengeStart();
		Engine.RunFrames(30);
		Assert.Equal(8, Play.Letters);
		Assert.False(Play.Shown("panel_challenge") || Play.Shown("panel_new") || Play.Shown("panel_menu"));
		Assert.Equal(1, PlayerPrefs.GetInt("challenge_received"));
		Assert.Equal(1f, Time.timeScale);
		// At 60 frames per second, 30 frames give the 0.5 seconds shown.
		Assert.Equal("you 0.5 sec", Play.Text("text_timer"));
	}

	[Fact]
	public void UnknownChallenge_CouldNotBeLoaded()
	{
		Play.Load().OnOpenWithUrl("moig://ZZZZZZZZ");
		Engine.RunFrames(1);
		Assert.Equal("could not load challenge", Play.Text("text_name"));
		// A failed load falls back to panel_new, with the error in the name label and "AB\n"
		// stored in challenge_string.
		Assert.True(Play.Shown("panel_new") && !Play.Shown("text_welcome"));
		Assert.Equal("AB\n", PlayerPrefs.GetString("challenge_string"));
		Assert.Equal(0, Play.Letters);
	}

	[Fact]
	public void SubmitScore_SendsNameAndTime_AndABlankNameSendsNothing()
	{
		string uid = NewChallenge("XY", 100);
		var game = Play.Load("moig://" + uid);
		Play.KillAll();
		// A name of only spaces sends nothing, so the leaderboard stays empty.
		Play.Type("input_name_submit", "  ");
		game.ButtonSubmitScore();
		Engine.RunFrames(2);
		Assert.Equal(string.Empty, Play.Get("action=leaderboard&uid=" + uid));
		// A failed request takes the overlay away and leaves the score unsubmitted.
		game.base_url = "http://127.0.0.1:1/";
		Play.Type("input_name_submit", "bob");
		game.ButtonSubmitScore();
		Engine.RunFrames(2);
		Assert.False(Play.Shown("panel_overlay") || Play.Shown("text_submitted"));
		game.base_url = Play.Url;
		game.ButtonSubmitScore();
		Engine.RunFrames(2);
		// bob's 0 seconds follows the creator's 100, since the letters were killed at once.
		Assert.Equal("ann,100,bob,0", Play.Get("action=leaderboard&uid=" + uid));
		Assert.True(Play.Shown("text_submitted") && !Play.Shown("button_submit"));
	}

	[Fact]
	public void Leaderboard_ShowsWhoBeatWhom_WithTheWinnersTime()
	{
		string uid = NewChallenge("XY", 100);
		// The submissions, in order, are bob at 7, a name holding a comma at 5, cy at 150 and dee
		// at 100.
		foreach(string result in new[] { "bob&seconds=7", "a,b&seconds=5", "cy&seconds=150", "dee&seconds=100" })
			Play.Get("action=submit&characters=2&uid=" + uid + "&name=" + result);
		var game = Play.Load("moig://" + uid);
		game.ButtonLeaderboard();
		Engine.RunFrames(2);
		var rows = Object.FindObjectsOfType<RectTransform>().Where(r => r.name == "row").ToArray();
		// Rows follow submission order, and the name with a comma gives no row. A time equal to
		// the creator's 100 counts as beating it. A slower one, cy's 150, shows the creator
		// beating cy with the creator's time. The rows sit at y 100, 40 and 10.
		Assert.Equal(new[] { "bob <b>beat</b> ann|7 sec|100", "ann <b>beat</b> cy|100 sec|40", "dee <b>beat</b> ann|100 sec|10" },
			rows.Select(r => r.FindChild("text_name").GetComponent<Text>().text + "|" + r.FindChild("text_score").GetComponent<Text>().text + "|" + r.localPosition.y));
		game.ButtonLeaderboardOK();
		Assert.False(Play.Shown("panel_leaderboard"));
	}

	[Fact]
	public void Pause_HoldsTheGame_ResumeAndExitLeaveIt_AndExitQuits()
	{
		var game = Play.Load();
		game.ButtonTraining();
		game.ButtonPause();
		// While paused, 30 frames leave the letter's x unchanged.
		Vector3 position = Letters()[0].transform.position;
		Engine.RunFrames(30);
		Assert.True(Play.Shown("panel_pause"));
		Assert.Equal(position.x, Letters()[0].transform.position.x);
		game.ButtonPauseResume();
		Assert.False(Play.Shown("panel_pause"));
		Assert.Equal(1f, Time.timeScale);
		// Exit brings the menu back one frame later with the letters gone. ButtonExit on the
		// reloaded scene's game asks the engine to quit.
		game.ButtonPauseExit();
		Engine.RunFrames(1);
		Assert.True(Play.Shown("panel_menu"));
		Assert.Equal(0, Play.Letters);
		Play.Game.ButtonExit();
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Replay_ReloadsIntoTheSameRound_RestartIntoTheMenu()
	{
		var game = Play.Load();
		game.ButtonTraining();
		// Replay reloads the scene. Four frames later the same training round is back and the
		// replay flag is cleared.
		game.ButtonReplay();
		Engine.RunFrames(4);
		Assert.Equal("training", Play.Text("text_name"));
		Assert.Equal(2, Play.Letters);
		Assert.Equal(0, PlayerPrefs.GetInt("replay"));
		// An own challenge of XYZ replays as 3 letters with the menu hidden, while restart lands
		// on the menu.
		Play.StartOwn("bob", "XYZ");
		Play.Game.ButtonReplay();
		Engine.RunFrames(4);
		Assert.Equal(3, Play.Letters);
		Assert.False(Play.Shown("panel_menu"));
		Play.Game.ButtonRestart();
		Engine.RunFrames(4);
		Assert.True(Play.Shown("panel_menu"));
		Assert.Equal(0, Play.Letters);
	}

	[Fact]
	public void BeatenChallenge_IsReplayed_AndTheReplayEnds()
	{
		string uid = NewChallenge("XY", 99);
		var game = Play.Load("moig://" + uid);
		// About 1.17 seconds of frames beats the 99-second challenge, so bob's result is 1.
		Engine.RunFrames(70);
		Play.KillAll();
		Play.Type("input_name_submit", "bob");
		game.ButtonSubmitScore();
		Engine.RunFrames(2);
		Assert.Equal("ann,99,bob,1", Play.Get("action=leaderboard&uid=" + uid));
		game.ButtonReplay();
		Engine.RunFrames(4);
		// The replay's name label ends with the beaten time.
		Assert.EndsWith(" 1 sec", Play.Text("text_name"));
		bool ended = false;
		// Each step puts a player bullet on every letter still alive and allows up to 10 frames
		// for the round to end, by a win or a game over.
		string output = Play.Output(() => ended = Play.RunUntil(() =>
		{
			foreach(var letter in Letters().Where(l => l.hitpoints > 0))
				Object.Instantiate(Play.Game.prefab_bullet, letter.transform.position, Quaternion.identity);
			return Play.Shown("panel_win_challenge") || Play.Shown("panel_game_over");
		}, 10));
		Assert.DoesNotContain("Exception", output);
		Assert.True(ended);
	}

	[Fact]
	public void Sound_TogglesTheLabelAndTheMute()
	{
		var game = Play.Load();
		// While muted, PlayHitSound prints nothing. Unmuted, it prints the sound it plays.
		game.ButtonSound();
		Assert.Equal("sound: off", Play.Text("button_sound label"));
		Assert.Equal(string.Empty, Play.Output(game.PlayHitSound));
		game.ButtonSound();
		Assert.Equal("sound: on", Play.Text("button_sound label"));
		Assert.Contains("sound audio_hit", Play.Output(game.PlayHitSound));
	}

	[Fact]
	public void ShowAd_ShowsTheCachedInterstitial_OrCachesOne()
	{
		var game = LoadWithNoAdCached();
		// Once the cache is empty, successive calls alternate between show and cache.
		Assert.Contains("*** SHOW INTERSTITIAL", Play.Output(game.ShowAd));
		Assert.Contains("*** CACHE INTERSTITIAL", Play.Output(game.ShowAd));
		Assert.Contains("*** SHOW INTERSTITIAL", Play.Output(game.ShowAd));
	}

	[Fact]
	public void ShowAdDelayed_ShowsAnAdAfterTenScaledSeconds()
	{
		var game = Play.Load();
		game.StartCoroutine(game.ShowAdDelayed());
		// The game starts on the menu at time scale 0, so 700 frames add no scaled time. At scale
		// 1, 590 frames stay under the 10 seconds and 20 more pass them, which puts the delay at
		// 600 frames, or 60 per second.
		Assert.DoesNotContain("SHOW AD", Play.Output(() => Engine.RunFrames(700)));
		Time.timeScale = 1;
		Assert.DoesNotContain("SHOW AD", Play.Output(() => Engine.RunFrames(590)));
		Assert.Contains("*** SHOW AD", Play.Output(() => Engine.RunFrames(20)));
	}

	[Fact]
	public void Guard_KeepsItsObjectThroughSceneLoads_AndAddBoxToRendererSizesTheCollider()
	{
		var game = Play.Load();
		var guard = Object.FindObjectOfType<Guard>();
		game.ButtonRestart();
		Engine.RunFrames(2);
		// The guard from before the restart is still the same object, and no other guard exists.
		Assert.Same(guard, Object.FindObjectsOfType<Guard>().Single());
		var box = Object.FindObjectOfType<AddBoxToRenderer>().GetComponent<BoxCollider2D>();
		// The expected width is 0.5 / (0.866 / 1.7), about 0.9815, checked to 4 decimals.
		Assert.Equal(0.5f / (new Vector3(0.5f, 0.5f, 0.5f).magnitude / 1.7f), box.size.x, 4);
	}
}
