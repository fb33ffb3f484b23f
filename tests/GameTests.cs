/*
 * xUnit tests that play the game through Host, as a player would, and check its screens, sounds,
 * saved preferences and the lines the stubs print. xUnit makes a new instance for each test, so
 * the constructor gives every test a fresh output writer, empty PlayerPrefs, a timeScale of 1 and
 * English as the UI language. Game counters such as WaterManager.score are static, so tests set
 * them directly to force a case. Helpers step frames by hand at 1/60 s, as Host does, and Count
 * searches the captured text line by line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one global scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Holds everything printed during the test, Debug.Log and the audio stub included; Count
	/// searches it.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		// Also deletes PlayerPrefs.txt, so no test sees another test's scores or sound setting.
		PlayerPrefs.DeleteAll();
		// Time.timeScale is static and outlives a test, so it is reset here.
		Time.timeScale = 1;
		// Application.systemLanguage reads this, so every test but the language theory runs in
		// English.
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Run(line);
	}

	static void Frame()
	{
		// A single frame, without the second frame that Host.Run adds after a command.
		Engine.Frame(1 / 60f);
	}

	static void Play()
	{
		// Run's two frames after the click load the round scene and start its scripts.
		Host.Start();
		Run("click playGame");
	}

	// The round ends with that score on the next Update, and its results show on the one after.
	static void EndRound(int score)
	{
		WaterManager.score = score;
		WaterManager.numberOfFalse = 20;
		Frame();
		Frame();
	}

	static bool Shown(string name)
	{
		// GameObject.Find sees only active objects, so this is false for hidden or destroyed ones.
		return GameObject.Find(name) != null;
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	static GameObject[] Melons()
	{
		// Templates are out of the scene, so this lists only the copies in play.
		return Engine.activeObjects.Where(o => o.GetComponent<WaterMelonController>()).ToArray();
	}

	// Runs frames until such a melon is on screen.
	static GameObject WaitForMelon(Func<GameObject, bool> like)
	{
		// Gives up after 600 frames, ten seconds, and then returns null.
		GameObject melon = null;
		for (int i = 0; i < 600 && !melon; i++)
		{
			Frame();
			melon = Melons().FirstOrDefault(like);
		}
		return melon;
	}

	int Count(string line)
	{
		// Counts lines that contain the text, not occurrences, across all output since the test
		// began or the writer was last cleared.
		return output.ToString().Split('\n').Count(l => l.Contains(line));
	}

	// The melons that appear in that time, with where they appear.
	static List<(string name, float x)> Spawns(float seconds)
	{
		// Melons already on screen are seeded into seen, so only new ones are recorded, each once,
		// at its position in the first frame it is seen.
		HashSet<GameObject> seen = new HashSet<GameObject>(Melons());
		List<(string, float)> spawns = new List<(string, float)>();
		for (float t = 0; t < seconds; t += 1 / 60f)
		{
			Frame();
			foreach (GameObject melon in Melons().Where(seen.Add))
				spawns.Add((melon.name, melon.transform.position.x));
		}
		return spawns;
	}

	/// <summary>
	/// fr-FR has no matching SystemLanguage and reads as Unknown, for which the test expects
	/// English.
	/// </summary>
	[Theory]
	[InlineData("ja-JP", "JP")]
	[InlineData("vi-VN", "VI")]
	[InlineData("fr-FR", "EN")]
	public void SystemLanguageKeepsItsMenuLogoAndPlayRoot(string culture, string kept)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Host.Start();
		Assert.Equal("logo" + kept, GameObject.Find("Logo").GetComponent<Image>().sprite.name);
		foreach (string language in new[] { "EN", "JP", "VI" })
			Assert.Equal(language == kept, Shown("Menu" + language));
		Run("click playGame");
		foreach (string language in new[] { "EN", "JP", "VI" })
			Assert.Equal(language == kept, Shown("Pause" + language));
	}

	[Fact]
	public void FirstLaunchTurnsSoundOnAndTheToggleTurnsItOff()
	{
		Host.Start();
		// The first start, with empty PlayerPrefs, must turn sound on and start the music; the
		// second start must read the saved setting back into the toggle.
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		Assert.True(Prefs.GetBool("SoundOn"));
		Assert.True(music.isPlaying);
		Run("click showInfor", "toggle", "click closeInfor");
		Assert.Equal(1, Count("Plays click"));
		Assert.False(Prefs.GetBool("SoundOn"));
		Assert.False(music.isPlaying);
		Host.Start();
		Assert.False(GameObject.Find("Sound").GetComponent<Toggle>().isOn);
	}

	[Fact]
	public void MenuButtonsDoWhatTheySay()
	{
		Host.Start();
		Assert.False(Shown("Info"));
		Run("click showInfor");
		Assert.True(Shown("Info"));
		Run("click closeInfor", "click zalbevelRedirect", "click fBShare", "click tWShare", "click toDayFeature");
		Assert.False(Shown("Info"));
		Assert.Equal(1, Count("OpenURL: http://studio.example/"));
		Assert.Equal(1, Count("OpenURL: fb://profile/100000000000000"));
		Assert.Equal(1, Count("OpenURL: twitter:///user?screen_name=examplestudio"));
		Assert.Equal(1, Count("spot " + ImobileController.SPOTIDFORWALL + " shown"));
		Run("click playGame");
		Assert.True(Shown("WaterManager"));
	}

	[Fact]
	public void MenuShowsTheBannersAndTheFullScreenAd()
	{
		Host.Start();
		foreach (string line in new[] { "laid out with gravity 40", "shown", "resumed" })
			Assert.Equal(1, Count("Nend banner NendBanner: " + line));
		foreach (string spot in new[] { ImobileController.SPOTIDFORFULL, ImobileController.SPOTIDFORBANNER, ImobileController.SPOTIDFORWALL })
			Assert.Equal(1, Count("spot " + spot + " started"));
		Assert.Equal(2, Count("full-screen spot"));
		Assert.Equal(1, Count("inline spot " + ImobileController.SPOTIDFORBANNER + " registered"));
		Assert.Equal(1, Count("spot " + ImobileController.SPOTIDFORBANNER + " shown in view " + ImobileController.adView));
		Run("click hideBanner", "click showFull");
		Assert.Equal(1, Count("view " + ImobileController.adView + " hidden"));
		Assert.Equal(1, Count("spot " + ImobileController.SPOTIDFORFULL + " shown"));
	}

	[Fact]
	public void BestScoreGoesToTheLeaderboardConnectingFirst()
	{
		// The expected line says 1000, so the stored 1000.9 must reach the leaderboard cut to a
		// whole number.
		PlayerPrefs.SetFloat("Score", 1000.9f);
		// The stub keeps the connection state in a static field across tests, so it is reset
		// first.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Host.Start();
		string text = output.ToString();
		// The upper bound is the submission's index minus one, so the connection line must come
		// first.
		Assert.InRange(text.IndexOf("Google Play: connected"), 0, text.IndexOf("score 1000 submitted") - 1);
		// A second start submits again but, the state still being connected, must not reconnect.
		Host.Start();
		Assert.Equal(1, Count("Google Play: connected"));
		Assert.Equal(2, Count("score 1000 submitted"));
		Run("click leaderboard");
		Assert.Equal(1, Count("leaderboard YOUR_LEADERBOARD_ID, best 1000"));
	}

	[Fact]
	public void RoundSpawnsByScoreCountsMissesAndEndsAtTwenty()
	{
		PlayerPrefs.SetFloat("Score", 100);
		Play();
		string[] slow = { "go0(Clone)", "go_0(Clone)", "go2(Clone)", "go_2(Clone)" };
		List<(string name, float x)> spawns = new List<(string name, float x)>();
		// Misses are reset before each 30 s, so twenty never come and the round runs 90 s on score
		// 0 with only slow melons.
		for (int i = 0; i < 3; i++)
		{
			WaterManager.numberOfFalse = 0;
			spawns.AddRange(Spawns(30));
		}
		Assert.All(spawns, s => Assert.Contains(s.name, slow));
		int misses = WaterManager.numberOfFalse;
		Frame();
		Assert.InRange(misses, 1, 19);
		Assert.Equal("Miss: " + misses, Text("Miss"));
		// At score 16 other templates must join in, but never the one whose name holds 14.
		WaterManager.score = 16;
		WaterManager.numberOfFalse = 0;
		List<(string name, float x)> fast = Spawns(20);
		Assert.Contains(fast, s => !slow.Contains(s.name));
		Assert.DoesNotContain(fast, s => s.name.Contains("14"));
		// Each name fixes its spawn point: go0 at -1, go_0 at 1, other go_ names at 4 and the rest
		// at -4.
		foreach ((string name, float x) in spawns.Concat(fast))
			Assert.Equal(name.StartsWith("go0") ? -1 : name.StartsWith("go_0") ? 1 : name.StartsWith("go_") ? 4 : -4, x);

		// A side melon that has just appeared, when the twentieth miss comes.
		GameObject side = WaitForMelon(m => Math.Abs(m.transform.position.x) == 4);
		WaterManager.numberOfFalse = 20;
		Run("wait 0.5");
		Assert.True(Shown("GameOver"));
		// The side melon has not moved in the half second since the round ended, and no melon
		// appears for 2 s after.
		Assert.Equal(4, Math.Abs(side.transform.position.x));
		Assert.Empty(Spawns(2));
	}

	[Fact]
	public void StruckMelonScoresStopsAndGoesWithoutAMiss()
	{
		Play();
		WaterMelon prefabs = GameObject.Find("WaterManager").GetComponent<WaterManager>().waterMelon;
		// A copy of go2 at x -1.5, 1.5 from the stick and so within its reach of 2; it awakes in
		// the hit's first frame, just before Triggers runs.
		GameObject melon = (GameObject)UnityEngine.Object.Instantiate(prefabs.go2, new Vector3(-1.5f, 0, 0), Quaternion.identity);
		Run("hit");
		Assert.InRange(WaterManager.score, 1, 5);
		Assert.Equal(WaterManager.score, Count("animates beHit True"));
		Assert.Equal("Score: " + WaterManager.score, Text("Score"));
		float x = melon.transform.position.x;
		// The struck melon must stay still for 0.4 s and be gone by 0.6 s, without a miss counted.
		Run("wait 0.4");
		Assert.True(melon);
		Assert.Equal(x, melon.transform.position.x);
		Run("wait 0.2");
		Assert.False(melon);
		Assert.Equal(0, WaterManager.numberOfFalse);
	}

	[Fact]
	public void BestThreeFollowTheRulesAndANewBestOpensThePopup()
	{
		PlayerPrefs.SetFloat("Score", 30);
		PlayerPrefs.SetFloat("Score2", 12);
		PlayerPrefs.SetFloat("Score3", 5);
		string[] tops = { "Top1", "Top2", "Top3" };
		Play();
		EndRound(20);
		// 20 goes in second place and pushes 12 down; 15 then replaces only the third, as 12 < 15
		// < 20.
		Assert.Equal(new[] { "30", "20", "12" }, tops.Select(Text));
		Run("click rePlay");
		EndRound(15);
		Assert.Equal(new[] { "30", "20", "15" }, tops.Select(Text));
		Assert.True(Shown("GameOver"));
		Assert.False(Shown("PopUp") || Shown("Stars"));
		Run("click rePlay");
		// 40 is a new best: all three shift down, and the popup and stars must show in place of
		// the game-over area until closed.
		EndRound(40);
		Assert.Equal(new[] { "40", "30", "20" }, tops.Select(Text));
		Assert.Equal("40", Text("PopUpScore"));
		Assert.True(Shown("PopUp") && Shown("Stars"));
		Assert.False(Shown("GameOver"));
		Run("click closePopUp");
		Assert.False(Shown("PopUp"));
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void FullScreenAdShowsOnEveryThirdGameOverOnce()
	{
		Play();
		// countGameOver is static; set to 2, this game over is the third.
		WaterManager.countGameOver = 2;
		Run("wait 3");
		EndRound(0);
		Frame();
		Assert.Equal(1, Count("spot " + ImobileController.SPOTIDFORFULL + " shown"));
		Assert.Equal(3, WaterManager.countGameOver);
		Run("click rePlay");
		// Set to 3, the next game over makes four, and the full-screen count must stay at one.
		WaterManager.countGameOver = 3;
		EndRound(0);
		Assert.Equal(1, Count("spot " + ImobileController.SPOTIDFORFULL + " shown"));
	}

	[Fact]
	public void RoundMusicThenWinnerOnANewBestElseLoseOnce()
	{
		Play();
		AudioSource audio = GameObject.Find("WaterManager").GetComponent<AudioSource>();
		Assert.True(audio.isPlaying && audio.clip.name == "playMusic");
		// With PlayerPrefs empty, 5 is a new best and must switch to the winner clip; 1 after that
		// is not, and must play lose once.
		EndRound(5);
		Assert.True(audio.isPlaying && audio.clip.name == "winner");
		Run("click rePlay");
		output.GetStringBuilder().Clear();
		audio = GameObject.Find("WaterManager").GetComponent<AudioSource>();
		EndRound(1);
		Frame();
		Assert.Equal(1, Count("Plays lose"));
		Assert.True(audio.isPlaying && audio.clip.name == "lose");

		// With sound off, neither plays, at the start or at the end.
		output.GetStringBuilder().Clear();
		Host.Start();
		// Toggle turns sound off at the menu before the round starts.
		Run("toggle", "click playGame");
		EndRound(50);
		Run("click rePlay");
		EndRound(1);
		Assert.Equal(0, Count("Plays lose") + Count("Plays winner"));
	}

	[Fact]
	public void PauseStopsMelonsAndSpawningAndResumes()
	{
		Play();
		GameObject melon = WaitForMelon(m => m.name.Contains("2"));
		Run("click pause");
		GameObject[] paused = Melons();
		float x = melon.transform.position.x;
		Run("wait 3");
		// After 3 s paused the same melons are on screen, none added or removed.
		Assert.Equal(paused, Melons());
		Assert.Equal(x, melon.transform.position.x);
		// The second pause click resumes; in 5 s the melon must move and new melons appear.
		Run("click pause", "wait 5");
		Assert.NotEqual(x, melon.transform.position.x);
		Assert.Contains(Melons(), m => !paused.Contains(m));

		// A round left while paused, the next one runs.
		Run("click pause", "click rePlay");
		Assert.NotEmpty(Spawns(2));
	}

	[Fact]
	public void ReplayKeyGHomeAndWall()
	{
		Play();
		GameObject round = GameObject.Find("WaterManager");
		Run("click rePlay");
		// The old round's object reads as null once the reload has destroyed it.
		Assert.False(round);
		round = GameObject.Find("WaterManager");
		// Key G must reload the round as rePlay does.
		Run("key G");
		Assert.False(round);
		Assert.True(Shown("WaterManager"));
		Run("click showWall");
		Assert.Equal(1, Count("spot " + ImobileController.SPOTIDFORWALL + " shown"));
		Run("click backHome");
		Assert.True(Shown("GameStartManager"));
		Assert.False(Shown("WaterManager"));
	}
}
