/*
 * The tests play the game through Example.Command as a player would type it, then check the
 * printed screen and the stored prefs. The constructor puts back the statics that live across
 * scenes, sends console output into screen and runs Example.Start, so every test begins on the
 * main menu. Tests run one at a time because Console, PlayerPrefs and Engine are shared by the
 * whole process. Play clears screen first, so each call returns only what its own commands
 * printed, and Level chains the menu taps that reach a level. Expected texts follow Show's line
 * layout and the order in which Example builds each scene's objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the example's scenes and commands, as a player types them.
public class GameTests
{
	readonly StringWriter screen = new StringWriter();

	public GameTests()
	{
		// No file was given through KeepIn here, so the prefs stay in memory and clearing them
		// leaves nothing behind.
		PlayerPrefs.DeleteAll();
		// Statics outlive each test object and each scene load, so every one is put back before
		// the first scene is built.
		levelselection.levelselected = 7;
		carshowroom.carindex = 0;
		collisionlvlcomplete.levelcompltebool = false;
		VehicleCameraLerp.isPos = false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		// Output is redirected before Start so the first scene's output is captured too; MainMenu
		// reads it before any Play.
		Console.SetOut(screen);
		Example.Start();
	}

	// Types the commands and returns what they printed.
	string Play(params string[] commands)
	{
		screen.GetStringBuilder().Clear();
		foreach (var command in commands) Example.Command(command);
		return screen.ToString();
	}

	// From the main menu into a level of the mode, with the car that many places after the first.
	string Level(string mode, int level, int car = 0)
	{
		// Level("timemodebtn", 2, 1), for example, types onplay, ButtonClick timemodebtn,
		// ButtonClick 2, showNext, onplay and wait 6. The six seconds cover the showroom's
		// loading, which CarShowroom sees end between 4.92 and 5.12 s.
		return Play(new[] { "onplay", "ButtonClick " + mode, "ButtonClick " + level }.Concat(Enumerable.Repeat("showNext", car)).Concat(new[] { "onplay", "wait 6" }).ToArray());
	}

	/// <summary>
	/// The part is escaped so that the dots and parentheses in call names match literally.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	/// <summary>
	/// The test expects one link per button, the quit panel opened with one ad call, and onnoquit
	/// to bring volume and time scale back to 1 from the values set just before it.
	/// </summary>
	[Fact]
	public void MainMenu()
	{
		Assert.Contains("GoogleMobileAdsDemoScript.smalldestroy()", screen.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.draveza.real.parking.testcar", Play("onbugygif"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.draveza.citybicycle.sim", Play("onbikegif"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.draveza.car.stuntsimulator", Play("onrateus"));
		Assert.Contains("ConsoliAds.ShowAd(6)\n[Mainmenu] speed 1, volume 1\nshown: Mainmenu, levelquitpanel\n", Play("onquitpressnew"));
		AudioListener.volume = 0;
		Time.timeScale = 0.5f;
		Assert.Contains("[Mainmenu] speed 1, volume 1\nshown: Mainmenu\n", Play("onnoquit"));
		var play = Play("onplay");
		Assert.Equal(1, Count(play, "RequestNativeExpressAdViewsmall()"));
		Assert.Contains("[ModeLevels]", play);
		Play("onbackfrommodestomain", "onyesquit");
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// GameMode is 1 for free and 2 for time, and an unknown button name leaves both the panel and
	/// the mode unchanged.
	/// </summary>
	[Fact]
	public void ModeSelection()
	{
		Play("onplay");
		Assert.Contains("shown: levelselection, freepanellevels\n", Play("ButtonClick freemodebtn"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
		Assert.Contains("shown: levelselection, timepanellevels\n", Play("ButtonClick timemodebtn"));
		Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
		Assert.Contains("shown: levelselection, timepanellevels\n", Play("ButtonClick other"));
		Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
		Assert.Contains("shown: levelselection, modemainpanel\n", Play("ButtonClick backbtn"));
		var back = Play("onbackfrommodestomain");
		Assert.Contains("ConsoliAds.ShowAd(2)\nGoogleMobileAdsDemoScript.largedestroy()\n", back);
		Assert.Contains("[Mainmenu]", back);
	}

	[Fact]
	public void LevelSelection()
	{
		var modes = Play("onplay");
		Assert.Contains("levelselectionssobj can press: 1\nlevelselectionssobjtwo can press: 1\n", modes);
		Assert.Contains("ConsoliAds.ShowAd(0)\n[Carselections]", Play("ButtonClick freemodebtn", "ButtonClick 3"));
		Assert.Equal(3, levelselection.levelselected);
	}

	/// <summary>
	/// The pressable buttons are the stored value plus one: 2 gives three buttons and 9 gives all
	/// ten.
	/// </summary>
	[Fact]
	public void LevelButtonsUpToStoredProgress()
	{
		PlayerPrefs.SetInt("Unlocked1", 2);
		PlayerPrefs.SetInt("Unlocked2", 9);
		Assert.Contains("levelselectionssobj can press: 1 2 3\nlevelselectionssobjtwo can press: 1 2 3 4 5 6 7 8 9 10\n", Play("onplay"));
	}

	/// <summary>
	/// A high score of 2000.4 is expected to show as 2000. After onplay, 1 + 245 frames (4.92 s)
	/// still show isloading, and ten more frames (5.12 s) reach levelone.
	/// </summary>
	[Fact]
	public void CarShowroom()
	{
		PlayerPrefs.SetFloat("highscores", 2000.4f);
		Assert.Contains("shown: carshowroom, car1, price, score, Playbtn\nprice: Free\nscore: 2000\n", Play("onplay", "ButtonClick 1"));
		Assert.Contains("[ModeLevels]", Play("onplayback"));
		Assert.Contains("[ModeLevels]", Play("ButtonClick 1", "onbackfromcarselections"));
		Play("ButtonClick 1");
		Assert.Contains("shown: carshowroom, car2, price, score, Playbtn\nprice: 4500\n", Play("showNext"));
		Assert.Contains("shown: carshowroom, car3, price, score, Playbtn\nprice: 6500\n", Play("showNext"));
		Assert.Contains("shown: carshowroom, car3, price, score, Playbtn, isloading\n", Play("onplay", "wait 4.9"));
		Assert.Contains("[levelone]", Play("wait 0.2"));
	}

	[Fact]
	public void ShowroomWrapsAtBothEnds()
	{
		Play("onplay", "ButtonClick 1");
		Assert.Contains("shown: carshowroom, car4, price, score, Playbtn\nprice: 8500\n", Play("showPrevious"));
		Assert.Contains("shown: carshowroom, car1, price, score, Playbtn\nprice: Free\n", Play("showNext"));
	}

	/// <summary>
	/// In time mode, level 2, with one showNext, only car2 is shown. It is placed and turned like
	/// spawn2, child index 1 of positionplayer, and its 15-second countdown reads about 14.
	/// </summary>
	[Fact]
	public void LevelStart()
	{
		Assert.Contains("shown: Gamemanager, car2, positionplayer, instructionpanel, Timermodeobject, cylindertimeobjects, finish,", Level("timemodebtn", 2, 1));
		var manager = Gamemanager.Instance;
		var spawn = manager.positionplayer.transform.GetChild(1);
		Assert.Equal(new[] { false, true, false, false }, manager.Cars.Select(c => c.activeSelf));
		Assert.Equal(spawn.position, manager.Cars[1].transform.position);
		Assert.Equal(spawn.rotation, manager.Cars[1].transform.rotation);
		Assert.InRange(manager.timermain, 13.9f, 14.1f);
		Assert.Contains("shown: Gamemanager, car1, positionplayer, instructionpanel, finish,", Play("onmainmenu") + Level("freemodebtn", 1));
	}

	/// <summary>
	/// Engine.Load(3) builds levelone directly, so only levelselected and GameMode decide the
	/// countdown. A level outside 1 to 10 leaves timermain as it was.
	/// </summary>
	[Fact]
	public void EachLevelHasItsCountdown()
	{
		PlayerPrefs.SetInt("GameMode", 2);
		var seconds = new[] { 15, 15, 30, 15, 20, 25, 30, 30, 30, 30 };
		for (int level = 1; level <= 10; level++)
		{
			levelselection.levelselected = level;
			Engine.Load(3);
			Assert.Equal(seconds[level - 1], Gamemanager.Instance.timermain);
		}
		levelselection.levelselected = 11;
		Gamemanager.Instance.timermain = 42;
		Engine.Call(Gamemanager.Instance, "Start");
		Assert.Equal(42, Gamemanager.Instance.timermain);
	}

	/// <summary>
	/// Minutes and seconds are each shown with two digits: 754 is 12 minutes and 34 seconds.
	/// </summary>
	[Theory]
	[InlineData(65, "01:05")]
	[InlineData(70, "01:10")]
	[InlineData(605, "10:05")]
	[InlineData(754, "12:34")]
	public void TimeStringPadsBelowTen(int seconds, string shown)
	{
		Assert.Equal(shown, new Gamemanager().GetTimeString(seconds));
	}

	/// <summary>
	/// Under the same format, 166:39 is 9999 seconds, and 1E-05 is how the float time scale 0.00001
	/// prints. The fail calls come only once, and the fail panel appears a few frames later. After
	/// a restart and a finish, the timer still reads 00:14 forty seconds on.
	/// </summary>
	[Fact]
	public void CountdownFailsOnceAtZero()
	{
		Assert.Contains("timermaintext: 00:13\n", Level("timemodebtn", 1));
		var crossed = Play("wait 14");
		Assert.Contains("ConsoliAds.levelfailed()\nGoogleMobileAdsDemoScript.RequestNativeExpressAdViewlarge()", crossed);
		Assert.DoesNotContain("failpanel", crossed);
		var failed = Play("wait 0.3");
		Assert.Contains("[levelone] speed 1E-05, volume 1\nshown: Gamemanager, car1, positionplayer, failpanel,", failed);
		Assert.Contains("timermaintext: 166:39\n", failed);
		Assert.Equal(1, Count(crossed + failed, "levelfailed"));
		Play("onrestart", "finish");
		Assert.Contains("timermaintext: 00:14\n", Play("wait 40"));
	}

	/// <summary>
	/// Finishing is expected to bring the sound, level one's particles and a high score of 1000.
	/// The complete panel, with time scale 0.5, comes between 3.92 and 4.12 s after the finish, and
	/// level selection then has free level 2 open.
	/// </summary>
	[Fact]
	public void FinishCompletesTheLevel()
	{
		Level("freemodebtn", 1);
		var finished = Play("finish");
		Assert.Contains("soundsource plays levelcompltesoundfire", finished);
		Assert.Contains("instructionpanel, particleslvlone, camerarig,", finished);
		Assert.Equal(1000, PlayerPrefs.GetFloat("highscores"));
		Assert.DoesNotContain("completepanel", Play("wait 3.9"));
		Assert.Contains("ConsoliAds.ShowAd(4)\nGoogleMobileAdsDemoScript.RequestNativeExpressAdViewlarge()\nGoogleMobileAdsDemoScript.smalldestroy()\n[levelone] speed 0.5, volume 1\nshown: Gamemanager, car1, positionplayer, completepanel,", Play("wait 0.2"));
		Assert.Contains("levelselectionssobj can press: 1 2\nlevelselectionssobjtwo can press: 1\n", Play("onnext"));
		Assert.Contains("score: 1000\n", Play("ButtonClick 1"));
	}

	/// <summary>
	/// Finishing time level 5 raises Unlocked2 from 3 to 5, and finishing level 2 afterwards leaves
	/// it at 5.
	/// </summary>
	[Fact]
	public void UnlockProgressOnlyRises()
	{
		PlayerPrefs.SetInt("Unlocked2", 3);
		Level("timemodebtn", 5);
		Play("finish", "wait 5", "onnext");
		Assert.Equal(5, PlayerPrefs.GetInt("Unlocked2"));
		Play("ButtonClick 2", "onplay", "wait 6", "finish", "wait 5");
		Assert.Equal(5, PlayerPrefs.GetInt("Unlocked2"));
	}

	/// <summary>
	/// With Removeads set, the fail panel is checked to prove the fail path ran, while no ad call
	/// of either kind may print.
	/// </summary>
	[Fact]
	public void NoAdsWhileRemoved()
	{
		PlayerPrefs.SetInt("Removeads", 1);
		var played = Play("onquitpressnew", "key Escape", "key Escape") + Level("timemodebtn", 1)
			+ Play("onpause", "onresume", "finish", "wait 5", "onrestart", "onstoptimer", "wait 0.3", "onnext", "onbackfrommodestomain");
		Assert.Contains("failpanel", played);
		Assert.DoesNotContain("ConsoliAds", played);
		Assert.DoesNotContain("RequestNativeExpressAdViewlarge", played);
	}

	/// <summary>
	/// Pause prints time scale 1E-05 and resume restores 1. After a restart and 0.3 s, level 1's
	/// 15-second countdown reads 14.6 to 14.8.
	/// </summary>
	[Fact]
	public void InLevelButtons()
	{
		Level("timemodebtn", 1);
		Assert.Contains("ConsoliAds.levelpaused()\n[levelone] speed 1E-05, volume 1\nshown: Gamemanager, car1, positionplayer, pausepanel,", Play("onpause"));
		Assert.Contains("[levelone] speed 1, volume 1\nshown: Gamemanager, car1, positionplayer, instructionpanel,", Play("onresume"));
		Assert.Contains("shown: Gamemanager, car1, positionplayer, Timermodeobject,", Play("okbtnplayinstrcutn"));
		Assert.Contains("ConsoliAds.levelfailed()", Play("onstoptimer"));
		Assert.Contains("[levelone] speed 1, volume 1\nshown: Gamemanager, car1, positionplayer, instructionpanel,", Play("onrestart", "wait 0.3"));
		Assert.InRange(Gamemanager.Instance.timermain, 14.6f, 14.8f);
		Assert.Contains("[ModeLevels]", Play("onnext"));
		Assert.Contains("[Mainmenu]", Play("ButtonClick 1", "onplay", "wait 6", "onmainmenu"));
	}

	/// <summary>
	/// wait 0.02 is exactly one frame, so the rig moves 0.02 of the way; from y 0 towards 5 it
	/// would reach 0.1. With isPos false it stays put for a whole second.
	/// </summary>
	[Fact]
	public void CameraEasesTowardsItsPosition()
	{
		Level("freemodebtn", 1);
		var rig = Camera.main.transform.parent.parent;
		var target = Example.Find<VehicleCameraLerp>().CameraPosition;
		var (from, turn) = (rig.position, rig.rotation);
		Play("wait 0.02");
		Assert.Equal(from.y + (target.position.y - from.y) * 0.02f, rig.position.y, 4);
		Assert.Equal(from.z + (target.position.z - from.z) * 0.02f, rig.position.z, 4);
		Assert.True(rig.rotation.x > turn.x && rig.rotation.x < target.rotation.x);
		VehicleCameraLerp.isPos = false;
		var still = rig.position;
		Play("wait 1");
		Assert.Equal(still, rig.position);
	}

	/// <summary>
	/// At the start, lightsobjects is the last object shown; after animationsss, the hud takes its
	/// place.
	/// </summary>
	[Fact]
	public void CountdownEndShowsHud()
	{
		Assert.Contains("countdown, lightsobjects\n", Level("freemodebtn", 1));
		Assert.Contains("countdown, hud\n", Play("animationsss"));
	}

	/// <summary>
	/// A key counts for one frame only, since Frame clears Input.down, so the wait between the two
	/// presses leaves the panel open.
	/// </summary>
	[Fact]
	public void EscapeOpensThenClosesQuitPanel()
	{
		Assert.Contains("ConsoliAds.ShowAd(6)\n[Mainmenu] speed 1, volume 0\nshown: Mainmenu, levelquitpanel\n", Play("key Escape"));
		Assert.Contains("shown: Mainmenu, levelquitpanel\n", Play("wait 0.1"));
		Assert.Contains("[Mainmenu] speed 1, volume 1\nshown: Mainmenu\n", Play("key Escape"));
	}
}
