/*
 * Drives the game as a player would, through a text-command Play harness. Each test launches a
 * fresh app with a seeded Random and its own PlayerPrefs file. It then sends lines such as "tap",
 * "down", "up", "wait", "hit", "leave" and "key", and asserts on scene objects, components, static
 * game fields and the returned screen text. Launching again on an earlier prefs path stands for a
 * restart, which is how kept settings and choices are checked. Static counters such as
 * interstitialsShown outlive a launch, so tests read a baseline first or put flags back in a
 * finally block.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/JOBS.md through the example's scene and its typed lines.</summary>
public class JobTests
{
	/// <summary>
	/// Each Launch replaces this app, and Go sends every line to the latest one.
	/// </summary>
	Play play;

	/// <summary>A fresh app on its own PlayerPrefs file; the same file again is a restart.</summary>
	string Launch(string prefs = null)
	{
		// A new temp file starts empty, so the stub's PlayerPrefs reads no lines and every key
		// gives 0. Passing an earlier path reuses what the previous app saved.
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		// Seeding with 7 makes the random draws repeat from run to run, which keeps the ranges
		// asserted below stable.
		Random.InitState(7);
		play = new Play();
		return PlayerPrefs.path;
	}

	string Go(params string[] lines)
	{
		var screen = "";
		// Only the screen after the last line is returned. Earlier screens are dropped, so an
		// assert on text must send the line that produces it last.
		foreach (var line in lines) screen = play.Run(line);
		return screen;
	}
	static GameObject Get(string name) => Scene.Get(name);
	static string SpriteOf(string name) => Get(name).GetComponent<SpriteRenderer>().sprite.name;
	static T Of<T>(string name) => Get(name).GetComponent<T>();
	/// <summary>
	/// Heard is the third line of the screen text. Tests expect it to start with "heard: " and to
	/// be exactly that when no sound played.
	/// </summary>
	static string Heard(string screen) => screen.Split('\n')[2];
	/// <summary>
	/// Gives null while no run is set up, so tests use it to check that a run's start platform
	/// exists or has been removed.
	/// </summary>
	static GameObject StartPlatform => Host.objects.FirstOrDefault(g => g.GetComponent<startPlatform>() != null);

	/// <summary>Home, choose, start, tap to jump and the fade-out: the run is on.</summary>
	string StartRun(string prefs = null)
	{
		Launch(prefs);
		// The 0.6 s wait covers the fade after tapping, which takes just over 0.5 s before the run
		// shows.
		return Go("tap start", "tap go", "tap tapArea", "wait 0.6");
	}

	[Fact]
	public void HomeStartOpensChoiceAndSlidingOffCancels()
	{
		Launch();
		Assert.Contains("heard: theme 1, click 1", Go("down start"));
		Assert.Equal("start_down", SpriteOf("start"));
		Go("up start");
		Assert.True(Get("choose").activeSelf);
		Assert.False(Get("home").activeSelf);
		Assert.True(Of<SpriteRenderer>("corner").enabled && Of<BoxCollider2D>("corner").enabled);

		Launch();
		// Releasing at screen point 5,5, off the button, puts the sprite back up and opens
		// nothing.
		Go("down start", "up 5 5");
		Assert.Equal("start_up", SpriteOf("start"));
		Assert.True(Get("home").activeSelf);
		Assert.False(Get("choose").activeSelf);
	}

	[Fact]
	public void SoundTogglesFromHomeAndCornerAndIsKept()
	{
		var prefs = Launch();
		// Sound off is stored as enableSound 1. The music goes silent, and pressing start then
		// plays no sound.
		Go("tap sound");
		Assert.Equal("sound_off", SpriteOf("sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("enableSound"));
		Assert.Equal(0, Of<AudioSource>("music").volume);
		Assert.Equal("heard: ", Heard(Go("tap start")));

		Launch(prefs);
		Assert.Equal("sound_off", SpriteOf("sound"));
		Go("tap start", "tap corner");
		Assert.Equal("sound_on", SpriteOf("corner"));
		Assert.Equal(0, PlayerPrefs.GetInt("enableSound"));
		Assert.Equal(1, Of<AudioSource>("music").volume);
		var cam = Camera.main;
		// The corner button sits at the camera position plus (-aspect*5, 5, 1). Both sides are
		// compared as text, which the stub rounds to one decimal.
		Assert.Equal((cam.transform.position + new Vector3(-cam.aspect * 5, 5, 1)).ToString(), Get("corner").transform.position.ToString());
	}

	[Fact]
	public void CharacterChoiceIsPerRowAndRestored()
	{
		var prefs = Launch();
		Go("tap start", "wait 0.1");
		var fox = Get("fox1").transform;
		var rest = Of<characterSlot>("p1fox").playerChildPos;
		Go("tap p1fox");
		Assert.Equal(("slot_down", "slot_up", "slot_down"), (SpriteOf("p1fox"), SpriteOf("p1cat"), SpriteOf("p2cat")));
		// The chosen character rises 0.1 above its slot's rest position and animates at speed 1,
		// while an unchosen one stays at speed 0.
		Assert.Equal(rest.y + 0.1f, fox.position.y, 4);
		Assert.Equal(1, fox.GetComponent<Animator>().speed);
		Assert.Equal(0, Of<Animator>("cat1").speed);
		Go("tap p2dog");
		Assert.Equal(("slot_down", "slot_down", "slot_up"), (SpriteOf("p1fox"), SpriteOf("p2dog"), SpriteOf("p2cat")));
		// The saved IDs trace as dog 1 and fox 2. Cat is 0, the default, which is why a wiped file
		// shows p1cat pressed.
		Assert.Equal((2, 1), (PlayerPrefs.GetInt("row1active"), PlayerPrefs.GetInt("row2active")));

		Launch(prefs);
		Go("tap start", "wait 0.1");
		Assert.Equal(("slot_down", "slot_down", "slot_up"), (SpriteOf("p1fox"), SpriteOf("p2dog"), SpriteOf("p1cat")));
		Go("tap go");
		Assert.Equal((2, 1), (Of<Animator>("player1").GetInteger("characterID"), Of<Animator>("player2").GetInteger("characterID")));
	}

	[Fact]
	public void StartButtonStartsARunAndSlidingOffCancels()
	{
		Launch();
		// Sliding off go cancels it, so the choose screen stays and no start platform is built.
		Go("tap start", "tap p1dog", "tap p2fox", "down go", "up 5 5");
		Assert.True(Get("choose").activeSelf);
		Assert.Null(StartPlatform);

		// A proper press sets the run up but leaves it frozen at timeScale 0. Players stand at
		// their spawners, and a 12-wide start platform with 12 children sits at the origin.
		var screen = Go("down go", "up go", "wait 0.1");
		Assert.True(Get("tapScreen").activeSelf);
		Assert.False(Get("choose").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal((1, 2), (Of<Animator>("player1").GetInteger("characterID"), Of<Animator>("player2").GetInteger("characterID")));
		Assert.Equal(Get("spawner1").transform.position.ToString(), Get("player1").transform.position.ToString());
		Assert.False(Of<SpriteRenderer>("corner").enabled);
		Assert.Equal(Vector3.zero.ToString(), StartPlatform.transform.position.ToString());
		Assert.Equal(12, StartPlatform.transform.Cast<Transform>().Count());
		Assert.Equal(12, StartPlatform.GetComponent<BoxCollider2D>().size.x);
		Assert.True(Of<score>("score").doScript);
		Assert.Contains("banner on", screen);
	}

	[Fact]
	public void TapToJumpRunsTimeAndShowsTheRunAfterTheFade()
	{
		Launch();
		Go("tap start", "tap go", "wait 1");
		// The tap prompt fades in while waiting. The tap itself starts time and the fade-out, and
		// the run only appears half a second later.
		Assert.True(Of<Animation>("tapArea").IsPlaying("tapToJumpFadeIn"));
		Go("tap tapArea");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Of<Animation>("tapArea").IsPlaying("tapToJumpFadeOut"));
		Assert.False(Get("run").activeSelf);
		Go("wait 0.5");
		Assert.True(Get("run").activeSelf && Get("score").activeSelf && Of<SpriteRenderer>("corner").enabled);
		Assert.False(Get("tapScreen").activeInHierarchy);
		// The score clock is set when the run appears, so the offset sits within 0.05 s of the
		// level time.
		Assert.InRange(Time.timeSinceLevelLoad - score.timeOffset, 0, 0.05f);
	}

	[Fact]
	public void PlayersJumpOnlyFromTheGround()
	{
		StartRun();
		// Landing on the start platform before any jump plays no sound.
		Assert.Equal("heard: ", Heard(Go("hit player1 startPlatform", "hit player2 startPlatform")));
		Assert.True(Of<character>("player1").grounded);
		var screen = Go("tap jump1");
		// A grounded jump sets an upward velocity of 5 and clears grounded. It also pauses the
		// animator until the next landing.
		Assert.Contains("jump 0.6", screen);
		Assert.Equal(5, Of<Rigidbody2D>("player1").velocity.y);
		Assert.False(Of<character>("player1").grounded);
		Assert.Equal(0, Of<Animator>("player1").speed);
		// A second tap in the air gives no jump, while key W still gives one with player1 still
		// airborne.
		Assert.Equal("heard: ", Heard(Go("tap jump1")));
		Assert.Contains("jump 0.6", Go("key W"));
		Assert.Contains("land 1", Go("wait 1", "hit player1 startPlatform"));
		Assert.Equal(1, Of<Animator>("player1").speed);
		Go("leave player1 startPlatform");
		Assert.False(Of<character>("player1").grounded);
	}

	[Fact]
	public void ScoreCountsThreeAPointAndCelebratesARecordOnce()
	{
		StartRun();
		// Ten seconds give about 30 points. The tolerance 30 to 34 absorbs frame rounding and the
		// rising timeScale.
		var screen = Go("wait 10");
		var points = score.points;
		Assert.InRange(points, 30, 34);
		// Score and outline show the same points padded to five digits, so 31 reads "00031".
		Assert.Contains("score=" + points.ToString("00000") + " outline=" + points.ToString("00000"), screen);
		// timeScale grows by 0.002 a point. With 31 points it lies between 1.060 and 1.062.
		Assert.InRange(Time.timeScale, 1 + (points - 1) * 0.002f, 1 + points * 0.002f);
		Assert.Equal(points, PlayerPrefs.GetInt("bestScore"));
		// The text "record" appears exactly once, so a new best is celebrated only on the first
		// point that beats it.
		Assert.Single(screen.Split("record").Skip(1));
		Assert.True(score.madeRecord);

		// Moving the start 400 s back would at the usual rate give over 1200 points and a
		// timeScale above 3.4. The assert shows it stops at 2.3 instead.
		score.timeOffset -= 400;
		Go("wait 0.1");
		Assert.Equal(2.3f, Time.timeScale);
	}

	[Fact]
	public void WorldPiecesAreReplacedAheadOfTheCamera()
	{
		StartRun();
		var counts = "";
		platform last = null;
		// 120 waits of 0.5 s give a minute of running.
		for (int i = 0; i < 120; i++)
		{
			var newest = Host.objects.Select(g => g.GetComponent<platform>()).LastOrDefault(p => p != null);
			if (last != null && newest != last)
				Assert.Equal(last.transform.position.x + last.addToPosition + 3, newest.transform.position.x, 3);
			// A start platform is not used as the reference, so the spacing is first checked
			// between two regular platforms.
			last = newest.GetComponent<startPlatform>() == null ? newest : null;
			counts = Go("wait 0.5").Split('\n')[6];
		}
		// Each " x " suffix is dropped, so only the listed names and their order are compared, not
		// how many of each exist.
		Assert.Equal("world: platform 1, easyPlatform 3, plant 4, building 4, background 2", string.Join(",", counts.Split(',').Select(c => c.Split(" x ")[0])));
		var cam = Camera.main.transform.position.x;
		// Scenery and easy platforms must stay within 12 behind and 60 ahead of the camera. This
		// shows old pieces are removed and new ones are not placed too far ahead.
		Assert.All(Host.objects.Where(g => g.GetComponent<plant>() || g.GetComponent<building>() || g.GetComponent<background>() || g.GetComponent<easyPlatform>()),
			g => Assert.InRange(g.transform.position.x, cam - 12, cam + 60));
	}

	[Fact]
	public void CameraTiltsTwoSecondsAfterTheScoreStarts()
	{
		Launch();
		// With level1 at 0, the tilt begins two seconds after the score starts: not at 1.9 s, but
		// by 2.1 s.
		Of<rotator>("MainCamera").level1 = 0;
		Go("tap start", "tap go", "tap tapArea", "wait 0.5", "wait 1.9");
		Assert.False(Of<rotator>("MainCamera").isRotating);
		Go("wait 0.2");
		var angle = Of<rotator>("MainCamera").destinationRot;
		Assert.True(Of<rotator>("MainCamera").isRotating);
		// The chosen angle lies between -50 and 49 and is never 0.
		Assert.InRange(angle, -50, 49);
		Assert.NotEqual(0, angle);
		Go("wait 2.5");
		var rotation = Camera.main.transform.rotation;
		// For a turn about z only, 2*atan2(z, w) in degrees gives back the angle. A 30° turn has z
		// = sin 15° and w = cos 15°, which returns 30. The check is to whole degrees.
		Assert.Equal(angle, 2 * System.Math.Atan2(rotation.z, rotation.w) * 180 / System.Math.PI, 0);
		Go("wait 0.6");
		// About 0.6 s after the turn completes, a new destination angle is picked.
		Assert.NotEqual(angle, Of<rotator>("MainCamera").destinationRot);
	}

	[Fact]
	public void DeathShowsTheResultWithRecordAndWithoutAndRestoresTheLayout()
	{
		StartRun();
		// A non-player hitting death does not end the run, only a player does.
		Go("wait 2", "hit startPlatform death");
		Assert.True(Get("run").activeSelf);
		var screen = Go("hit player1 death");
		Assert.True(Get("result").activeSelf);
		Assert.False(Get("run").activeSelf || Get("score").activeSelf || Of<score>("score").doScript);
		Assert.Null(StartPlatform);
		Assert.Equal(1, Time.timeScale);
		// A record death plays the win sound, shows cup and particles, and sets texts at -0.81.
		Assert.Contains("win 0.4 pitch 0.87", screen);
		Assert.Contains("banner off", screen);
		Assert.True(Of<SpriteRenderer>("cup").enabled && Get("particles").activeSelf);
		Assert.Equal(-0.81f, Get("texts").transform.position.y, 4);
		Assert.Contains("best1=" + score.bestScore.ToString("00000"), screen);

		Go("tap retry", "tap tapArea", "wait 0.6");
		Assert.Contains("fail 1", Go("hit player2 death"));
		Assert.False(Of<SpriteRenderer>("cup").enabled || Get("particles").activeSelf);
		// A death without a record moves texts down to -1.05 and recolours best1.
		Assert.Equal(-1.05f, Get("texts").transform.position.y, 4);
		Assert.Equal(new Color(0.8f, 0.3f, 0.1f, 1f), Of<GUIText>("best1").color);
		// Font sizes scale with screen height from a base of 640. With the stub's 720, 37 gives
		// 41.625, which rounds to 42.
		Assert.Equal(Mathf.RoundToInt(37 * Screen.height / 640f), Of<GUIText>("best1").fontSize);
		// Each best text's y is texts' y plus its own localPosition, shifted down by its own
		// amount (0.05 and 0.095).
		Assert.Equal(-1.05f + 1.5821f - 0.05f, Get("best1").transform.position.y, 4);
		Assert.Equal(-1.05f + 1.5283f - 0.095f, Get("best2").transform.position.y, 4);

		Go("tap retry");
		Assert.Equal(-0.81f, Get("texts").transform.position.y, 4);
		// Retry puts the layout back: texts at -0.81, local y 1.5821 and 1.5283, and black text.
		// 30*720/640 = 33.75 rounds to 34.
		Assert.Equal((1.5821f, 1.5283f), (Get("best1").transform.localPosition.y, Get("best2").transform.localPosition.y));
		Assert.Equal(Color.black, Of<GUIText>("best2").color);
		Assert.Equal(Mathf.RoundToInt(30 * Screen.height / 640f), Of<GUIText>("best2").fontSize);
	}

	[Fact]
	public void EveryThirdDeathShowsAnInterstitialOnceOneHasLoaded()
	{
		// The shown count is static and carries over from other tests, so only the change from
		// this baseline is checked.
		var shown = GoogleMobileAd.interstitialsShown;
		// With noFill, no interstitial loads, so three deaths show none. The finally block clears
		// the flag before any later assert can fail.
		GoogleMobileAd.noFill = true;
		try
		{
			StartRun();
			Go("hit player1 death", "hit player1 death", "hit player1 death");
			Assert.Equal(shown, GoogleMobileAd.interstitialsShown);
		}
		finally { GoogleMobileAd.noFill = false; }
		// Once one has loaded, the fourth death shows one, the next two do not, and the seventh
		// does.
		Go("wait 0.1", "hit player1 death");
		Assert.Equal(shown + 1, GoogleMobileAd.interstitialsShown);
		Go("hit player1 death", "hit player1 death");
		Assert.Equal(shown + 1, GoogleMobileAd.interstitialsShown);
		Go("hit player1 death");
		Assert.Equal(shown + 2, GoogleMobileAd.interstitialsShown);
		// Across all these deaths only one banner is registered.
		Assert.Single(AManager.registerdBanners);
	}

	[Fact]
	public void TryAgainAndChooseAgainFromTheResultScreen()
	{
		StartRun();
		Of<rotator>("MainCamera").level1 = 0;
		Go("wait 3", "hit player1 death", "wait 1");
		// The camera has tilted during the 3 s run.
		Assert.NotEqual(0, Camera.main.transform.rotation.z);
		Of<rotator>("MainCamera").level1 = 1000;
		Go("down retry", "up retry");
		Assert.True(Get("tapScreen").activeSelf);
		Assert.False(Get("result").activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Retrying sets the camera straight again and waits frozen at timeScale 0. Players are at
		// their spawners, the start platform is rebuilt, and the record flag is cleared.
		Assert.Equal((0f, 0f), (Of<rotator>("MainCamera").destinationRot, Camera.main.transform.rotation.z));
		Assert.False(Of<BoxCollider2D>("corner").enabled);
		Assert.Equal(Get("spawner2").transform.position.ToString(), Get("player2").transform.position.ToString());
		Assert.NotNull(StartPlatform);
		Assert.True(Of<score>("score").doScript);
		Assert.False(score.madeRecord);

		// Sliding off chooseAgain leaves the result screen up.
		Go("tap tapArea", "wait 0.6", "hit player1 death", "down chooseAgain", "up 5 5");
		Assert.True(Get("result").activeSelf);
		Go("down chooseAgain", "up chooseAgain");
		Assert.True(Get("choose").activeSelf);
		Assert.False(Get("result").activeSelf);
		// Choosing again runs time at 1 so the choose screen animates.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EachFingerPressesOnlyTheObjectItIsOver()
	{
		Launch();
		// A tap at 640,600 lands on no button, so home stays and start stays up.
		Go("tap 640 600");
		Assert.True(Get("home").activeSelf && SpriteOf("start") == "start_up");
		// Two fingers in one line each press only the slot under them.
		Go("tap start", "tap p1fox p2dog");
		Assert.Equal(("slot_down", "slot_down"), (SpriteOf("p1fox"), SpriteOf("p2dog")));
	}

	[Fact]
	public void DebugKeysReloadAndWipe()
	{
		Launch();
		Go("tap sound", "tap start", "tap go", "tap tapArea", "wait 3", "hit player1 death");
		var best = PlayerPrefs.GetInt("bestScore");
		Assert.True(best > 0);
		// Key R reloads the level. Time returns to 1, and the best score and sound setting
		// survive.
		Go("key R");
		Assert.True(Get("home").activeSelf);
		Assert.Equal((1, best), (Time.timeScale, PlayerPrefs.GetInt("bestScore")));
		Assert.Equal("sound_off", SpriteOf("sound"));

		// Key E wipes every pref. Sound comes back on, best returns to 0, and row1 returns to cat.
		Go("tap start", "tap p1fox", "key E");
		Assert.Equal(("sound_on", 0, 0), (SpriteOf("sound"), PlayerPrefs.GetInt("bestScore"), PlayerPrefs.GetInt("row1active")));
		Go("tap start", "wait 0.1");
		Assert.Equal(("slot_down", "slot_up"), (SpriteOf("p1cat"), SpriteOf("p1fox")));
		var screen = Go("tap go", "tap tapArea", "wait 1.5", "hit player1 death");
		// A 1.5 s run scores less than the earlier best, yet it is shown as best1 because the wipe
		// cleared the old one.
		Assert.InRange(score.points, 1, best - 1);
		Assert.Contains("best1=" + score.points.ToString("00000"), screen);
	}

	[Fact]
	public void FpsCounterShowsFramesPerSecondAndNeedsAText()
	{
		Launch();
		// After one second on home, the counter reads exactly 60.00.
		Assert.Contains("fps=60.00", Go("wait 1"));
		var reading = Go("tap start", "tap go", "wait 1", "tap tapArea", "wait 0.5").Split("fps=")[1].Split(' ', '\n')[0];
		// The stretch at timeScale 0, where deltaTime is 0, must still leave a finite reading.
		Assert.True(float.IsFinite(float.Parse(reading, System.Globalization.CultureInfo.InvariantCulture)), reading);

		var bare = new GameObject("bare").AddComponent<FPScounter>();
		Host.Frame();
		// An FPScounter without a GUIText logs this message on its first frame and disables
		// itself.
		Assert.Contains("FramesPerSecond needs a GUIText component!", Host.log);
		Assert.False(bare.enabled);
	}

	[Fact]
	public void StartUpIsLandscapeWithMusicAndFigure()
	{
		Launch();
		// The theme already plays at launch, before any line is sent.
		Assert.Contains("theme 1", play.Show());
		Go("wait 0.1");
		// After 0.1 s, portrait autorotation is off and the orientation is AutoRotation, which
		// leaves only the landscape ones.
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Assert.Equal(1, Of<Animator>("figure").speed);
		Of<UIcharacter>("figure").animate = false;
		var still = (GameObject)Object.Instantiate(Get("figure"), Vector3.zero, Quaternion.identity);
		// With animate turned off, a copy made by Instantiate gets Animator speed 0, while the
		// original figure still ran at 1.
		Assert.Equal(0, still.GetComponent<Animator>().speed);
	}
}
