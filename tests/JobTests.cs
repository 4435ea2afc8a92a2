// One test a job of the game, then the rules they rest on, all through the start's level
// builders, its commands and the stand-ins' player loop.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>Every static of the game, the stand-ins and the start, as at launch.</summary>
	static readonly (FieldInfo field, object value)[] launch = new[] { typeof(MenuManager), typeof(GameObject), typeof(Program) }
		.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	/// <summary>A fresh run: the statics set back as at launch, their lists emptied, then the menu loaded.</summary>
	public JobTests()
	{
		// Each collection captured at launch is the one the field held then. Clearing it and
		// setting the field back gives an empty collection even if a test swapped in another one.
		// Every other field gets its launch value.
		foreach (var (field, value) in launch)
		{
			(value as IList)?.Clear();
			(value as IDictionary)?.Clear();
			field.SetValue(null, value);
		}
		// MonoBehaviour.print writes to standard error, so this silences the game's log.
		Console.SetError(TextWriter.Null); // the game's log
		Program.Start();
		// Six frames let the menu scripts run Start and their first Updates before any test step.
		Do("wait 0.1");
	}

	static void Do(params string[] lines)
	{
		foreach (var line in lines)
			Program.Do(line, TextWriter.Null);
	}

	/// <summary>
	/// Obj searches every loaded object, active or not. Active goes through GameObject.Find, which
	/// sees only active ones.
	/// </summary>
	static GameObject Obj(string name) => PlayerLoop.objects.Find(g => g.name == name);
	static bool Active(string name) => GameObject.Find(name) != null;
	static float Value(string slider) => Obj(slider).GetComponent<Slider>().value;
	static string Text(string name) => Obj(name).GetComponent<Text>().text;
	static int Shown(string ad) => AdsManager.SharedObject().shown.Count(a => a == ad);
	static string[] Drawn() => GUI.drawn.Select(d => d.texture.name).ToArray();

	/// <summary>
	/// Both are pixel positions on the 1920 by 1080 screen. A touch lasts one frame, so each use is
	/// followed by a wait.
	/// </summary>
	const string Zoom = "touch 1400 1030", Fire = "touch 1600 150";

	/// <summary>From the menu into that mission; a player who has done the tutorial unless said otherwise.</summary>
	static void Enter(int level, bool tutorialDone = true)
	{
		// DemoScript.Start reads DemoFinish when the mission starts, so it must be set before
		// entering. Anything but 1 restarts the tutorial at the zoom step.
		PlayerPrefs.SetInt("DemoFinish", tutorialDone ? 1 : 0);
		// Missions 2 and 3 load only once their unlock pref is set; see
		// LockedMissionsWaitForTheirUnlock.
		if (level > 1)
			PlayerPrefs.SetInt(level == 2 ? "SecondLevel" : "thirdLevel", 1);
		// Each click is followed by a wait: screens change in Update, and the level load happens
		// at the end of a frame.
		Do("click Play", "wait 0.1", "click MissionButton", "wait 0.1", "click mission" + level, "wait 0.1");
	}

	static void Destroy(params int[] enemies)
	{
		// Four hits per enemy, the count FourHitsDestroyAnEnemyAndCountTheKill shows is enough.
		foreach (int enemy in enemies)
			Do("hit Enemy" + enemy, "hit Enemy" + enemy, "hit Enemy" + enemy, "hit Enemy" + enemy);
	}

	[Fact]
	public void MenuScreensWalkForwardAndBackAndQuit()
	{
		Assert.True(Active("MenuButton") && Active("MainTank") && AdsManager.SharedObject().bannerShown);
		Do("click Play", "wait 0.1");
		Assert.True(Active("ShopTank1") && Active("MissionButton") && !Active("MenuButton"));
		Do("click MissionButton", "wait 0.1");
		Assert.True(Active("MissionMenu") && !Active("MissionButton"));
		// Escape steps back one screen at a time: mission list, then shop, then menu, then the
		// quit prompt. From the quit prompt, Escape returns to the menu.
		Do("key Escape", "wait 0.1");
		Assert.True(Active("MissionButton") && !Active("MissionMenu"));
		Do("key Escape", "wait 0.1");
		Assert.True(Active("MenuButton") && !Active("ShopTank1"));
		Do("key Escape", "wait 0.1");
		Assert.True(Active("QuitButton") && !Active("MenuButton"));
		Do("key Escape", "wait 0.1");
		Assert.True(Active("MenuButton") && !Active("QuitButton"));
		Do("key Escape", "wait 0.1", "click QuitButton");
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void LockedMissionsWaitForTheirUnlock()
	{
		Do("click Play", "wait 0.1", "click MissionButton", "wait 0.1");
		Assert.True(Active("mission2ock") && Active("mission3ock"));
		// Clicks on locked missions leave the menu loaded.
		Do("click mission2", "click mission3", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		PlayerPrefs.SetInt("SecondLevel", 1);
		// The unlock takes effect within a frame, without reloading the menu.
		Do("wait 0.1");
		Assert.True(Active("mission2") && !Active("mission2ock") && Active("mission3ock"));
		Do("click mission2", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		// Level 2 builds Enemy1 to Enemy4 only.
		Assert.True(Active("Enemy4") && !Active("Enemy5"));
	}

	[Fact]
	public void BothCashTextsShowTheBankedCash()
	{
		PlayerPrefs.SetInt("HighCash", 1234);
		Do("wait 0.1");
		Assert.Equal("1234", Text("cash1Text"));
		Assert.Equal("1234", Text("cash2Text"));
	}

	[Fact]
	public void SettingsSwitchSoundAndMusicAndEscapeClosesThem()
	{
		Do("click Settings", "wait 0.1");
		Assert.True(Active("SettingButton"));
		Do("click soundOn", "click MusicOn", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.True(Active("soundOff") && !Active("soundOn") && Active("MusicOff") && !Active("MusicOn"));
		Do("click soundOff", "click MusicOff", "wait 0.1");
		Assert.True(Active("soundOn") && Active("MusicOn"));
		Do("key Escape", "wait 0.1");
		// Escape closes the settings only; the menu stays, with no quit prompt.
		Assert.True(!Active("SettingButton") && Active("MenuButton") && !Active("QuitButton"));
	}

	[Fact]
	public void MenuMusicPlaysOnlyWithMusicOnAndNoQuitPrompt()
	{
		var music = Obj("MusicMenu").GetComponent<AudioSource>();
		Assert.Equal(1, music.volume);
		// With the quit prompt up the music falls to 0. It stays 0 after the prompt closes if
		// music has been switched off.
		Do("key Escape", "wait 0.1");
		Assert.Equal(0, music.volume);
		Do("key Escape", "wait 0.1", "click Settings", "wait 0.1", "click MusicOn", "wait 0.1");
		Assert.Equal(0, music.volume);
	}

	[Fact]
	public void AdsShowOnceARunAndTheBannerOnlyOutOfPlay()
	{
		// The Unity ad counted once at launch; restarting the mission later shows no further AdMob
		// ad.
		Assert.Equal(1, Advertisement.shown);
		Enter(1);
		Assert.False(AdsManager.SharedObject().bannerShown);
		// Within the mission, the AdMob interstitial appears between the 2.2 and 2.5 second marks
		// of these waits.
		Do("wait 2.2");
		Assert.Equal(0, Shown("AdMob"));
		Do("wait 0.3");
		Assert.Equal(1, Shown("AdMob"));
		Do("click pauseButton", "wait 0.1");
		Assert.True(AdsManager.SharedObject().bannerShown);
		Do("click PauseRestart", "wait 3");
		Assert.Equal(1, Shown("AdMob"));
	}

	[Fact]
	public void TutorialTakesZoomAutoSliderAndFireInOrder()
	{
		Enter(1, tutorialDone: false);
		// Before the zoom step, both Fire and Auto are ignored.
		Do(Fire, "click AutoButton", "wait 0.1");
		Assert.False(control_Manager.sendFireLink || control_Manager.AutoControl);
		Do(Zoom, "wait 0.1");
		Assert.True(control_Manager.sendZoomLink && Active("zoomImage") && !Active("zoomScroll"));
		Do(Fire, "wait 0.1");
		Assert.False(control_Manager.sendFireLink);
		Do("click AutoButton", "wait 0.1");
		Assert.True(control_Manager.AutoControl && Active("zoomScroll"));
		// The slider step is taken, but DemoFinish stays 0 until the fire touch that follows.
		Do(Fire, "wait 0.1", "slide zoomScroll 4", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("DemoFinish"));
		Do(Fire, "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("DemoFinish"));
		Assert.True(control_Manager.sendFireLink);
	}

	[Fact]
	public void FireEmptiesTheReloadWhichRefillsBeforeTheNextShot()
	{
		Enter(1);
		Assert.Equal(1, Value("Slider"));
		Do(Fire, "wait 1");
		Assert.True(control_Manager.sendFireLink);
		// The slider reads 0.43 after one second and 0.86 after two, so the reload refills about
		// 0.43 a second. The second Fire, made before the reload was full, did not empty it. The
		// slider is full by 2.2 seconds, and the next Fire empties it to about 0.043 a tenth of a
		// second later.
		Assert.InRange(Value("Slider"), 0.42f, 0.44f);
		Do(Fire, "wait 1");
		Assert.InRange(Value("Slider"), 0.85f, 0.87f);
		Do("wait 0.2");
		Assert.Equal(1, Value("Slider"));
		Do(Fire, "wait 0.1");
		Assert.InRange(Value("Slider"), 0.04f, 0.05f);
	}

	[Fact]
	public void ZoomShowsItsSliderWhoseStepsSetCheckValue()
	{
		Enter(1);
		Assert.Contains("binocular", Drawn());
		Do(Zoom, "wait 0.1");
		Assert.True(Active("zoomImage") && Active("zoomScroll"));
		Do("slide zoomScroll 3", "wait 0.1");
		// A step of 2.5 leaves checkValue at the last whole step, 3.
		Assert.Equal(3, control_Manager.checkValue);
		Do("slide zoomScroll 2.5", "wait 0.1");
		Assert.Equal(3, control_Manager.checkValue);
		Do("click pauseButton", "wait 0.1");
		Assert.DoesNotContain("binocular", Drawn());
	}

	[Fact]
	public void FourHitsDestroyAnEnemyAndCountTheKill()
	{
		Enter(1);
		// The bar starts at 2.8 and loses 0.7 a hit, so the fourth hit brings it to 0.
		var bars = new[] { 2.8f, 2.1f, 1.4f, 0.7f };
		foreach (float width in bars)
		{
			Do("wait 0.1");
			Assert.Equal(width, Obj("HealthBar1").transform.localScale.x);
			Do("hit Enemy1");
		}
		Assert.Equal("EnemyDestroy", Obj("Enemy1").GetComponent<AudioSource>().played.Single().name);
		Assert.True(Active("DesrtyParticle(Clone)") && Active("TurretDestroy(Clone)"));
		Do("wait 1.1");
		// The kill is counted between 1.1 and 1.3 seconds after the fourth hit. The turret is gone
		// by then, and the enemy itself is gone 0.1 seconds later.
		Assert.Equal("Tank: 0/2", Text("MissionText"));
		Do("wait 0.2");
		Assert.Equal("Tank: 1/2", Text("MissionText"));
		Assert.True(Active("Enemy1") && !Active("Turret1"));
		Do("wait 0.1");
		Assert.False(Active("Enemy1"));
		Do("hit Enemy2", "wait 0.1");
		// The next enemy keeps its own bar, so one hit takes it from 2.8 to 2.1.
		Assert.Equal(2.1f, Obj("HealthBar2").transform.localScale.x);
	}

	[Fact]
	public void TheLastKillCompletesTheMissionWithItsReward()
	{
		Enter(1);
		Destroy(1, 2);
		// Level 1 pays 5000, and the test expects a total of 5400.
		Do("wait 2.8");
		Assert.True(Active("missioncomplete"));
		Assert.Equal("Total Reward: 5400$", Text("totalMissionReward"));
		Assert.Equal("Mission Reward: 5000$", Text("MissionReward"));
		Assert.Equal(5400, PlayerPrefs.GetInt("totalMissionCash"));
		Assert.Equal(1, Shown("Leadbolt"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("joy") || Active("pauseButton") || Active("Slider") || Active("Player"));
	}

	[Theory]
	[InlineData(2, 4, "Total Reward: 7800$")]
	[InlineData(3, 5, "Total Reward: 10000$")]
	public void EachLevelHasItsKillTargetAndReward(int level, int target, string reward)
	{
		Enter(level);
		// Every enemy but the last is destroyed, and the mission must not complete until the last
		// one is.
		Destroy(Enumerable.Range(1, target - 1).ToArray());
		Do("wait 3");
		Assert.False(Active("missioncomplete"));
		Destroy(target);
		Do("wait 3");
		Assert.True(Active("missioncomplete"));
		Assert.Equal(reward, Text("totalMissionReward"));
	}

	[Fact]
	public void ThePlayerDiesAtNoHealthAndTheMissionFails()
	{
		Enter(1);
		Do("wait 2.6");
		// Nineteen hits leave the level 1 player alive; the twentieth kills.
		for (int hit = 0; hit < 19; hit++)
			Do("hit Player");
		Do("wait 3");
		Assert.False(Active("MissionFailed"));
		Do("hit Player");
		Assert.Equal("EnemyDestroy", Obj("Player").GetComponent<AudioSource>().played.Single().name);
		Do("wait 1.4");
		Assert.True(Active("Player"));
		Do("wait 0.7");
		Assert.True(Active("MissionFailed") && !Active("Player"));
		// One more AdMob ad at failure, and none after it.
		Assert.Equal(2, Shown("AdMob"));
		Do("wait 1");
		Assert.Equal(2, Shown("AdMob"));
	}

	[Theory]
	[InlineData(2, 95)]
	[InlineData(3, 90)]
	public void DamageAHitFollowsTheLevel(int level, float health)
	{
		Enter(level);
		Do("hit Player");
		Assert.Equal(health, PlayerCollision.playerhealth);
	}

	[Fact]
	public void PauseStopsTimeWithATipUntilResumed()
	{
		Enter(1);
		Do("click pauseButton", "wait 0.1");
		Assert.True(Active("PauseDialog") && Time.timeScale == 0);
		Assert.Contains(Text("tipText"), new[] { "Use Auto Focus aim to Locate the position of Tank",
			"Aim Proper then Fire else tank will take time to reload Cannon.", "Keep on Moving the Tank. Don't Stick to one Place." });
		Assert.Equal(1, Shown("Heyzap"));
		Do("click Resume", "wait 0.1");
		Assert.True(!Active("PauseDialog") && Time.timeScale == 1);
		Do("key Escape", "wait 0.1");
		Assert.True(Active("PauseDialog"));
		Do("key Escape", "wait 0.1");
		Assert.False(Active("PauseDialog"));
	}

	[Fact]
	public void PauseWaitsForTheTutorial()
	{
		Enter(1, tutorialDone: false);
		// During the tutorial, both the pause button and Escape are ignored.
		Do("click pauseButton", "wait 0.1", "key Escape", "wait 0.1");
		Assert.False(Active("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NextBanksTheCashUnlocksTheNextMissionAndOpensTheShop()
	{
		Enter(1);
		Destroy(1, 2);
		Do("wait 3", "click Next");
		// Next shows the loading screen before the load happens at the end of the next frame.
		Assert.True(Active("loadingImage") && Active("loadingText") && Active("loadSlider"));
		Do("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Active("ShopTank1") && Active("MissionButton"));
		Assert.Equal(5400, PlayerPrefs.GetInt("HighCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("SecondLevel"));
	}

	[Theory]
	[InlineData(5000, 12800)]
	[InlineData(7800, 7800)]
	public void CompleteMenuBanksOnlyALargerMissionCash(int banked, int after)
	{
		// Level 2 earns 7800. With 5000 banked, HighCash becomes 12800; with 7800 banked, it stays
		// 7800.
		PlayerPrefs.SetInt("HighCash", banked);
		Enter(2);
		Destroy(1, 2, 3, 4);
		Do("wait 3", "click ComplteMenu", "wait 0.1");
		Assert.Equal(after, PlayerPrefs.GetInt("HighCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("thirdLevel"));
	}

	[Fact]
	public void RestartAndMenuReloadFromTheirDialogs()
	{
		Enter(1);
		Destroy(1);
		Do("wait 1.5");
		Assert.False(Active("Enemy1"));
		Do("click pauseButton", "wait 0.1", "click PauseRestart");
		Assert.True(Active("loadingImage"));
		Do("wait 0.1");
		Assert.True(Active("Enemy1") && !Active("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
		Do("click pauseButton", "wait 0.1", "click PauseMenu", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void AutoAimFollowsTheNearestEnemyUntilSwitchedOff()
	{
		Enter(1);
		Do("click AutoButton", "wait 0.1");
		// Enemy1 stands about 155 away and Enemy2 about 310, so Enemy1 is nearest until it is
		// destroyed.
		Assert.Equal("Enemy1", control_Manager.closestLink.name);
		Assert.False(Active("JoyRotate"));
		Destroy(1);
		Do("wait 1.4");
		Assert.Equal("Enemy2", control_Manager.closestLink.name);
		Do("click NonAutoButton", "wait 0.1");
		Assert.True(control_Manager.closestLink == null && Active("JoyRotate"));
		// The g key toggles switchBtn each time it is pressed.
		Do("key g", "wait 0.1");
		Assert.True(control_Manager.switchBtn);
		Do("key g", "wait 0.1");
		Assert.False(control_Manager.switchBtn);
	}

	[Fact]
	public void RadarsDrawTheNearEnemiesUntilTheMapIsOff()
	{
		Enter(1);
		// Binocular, then for each of the two radars a background, the player and one blip: only
		// Enemy1 is within radar range.
		Assert.Equal(new[] { "binocular", "radarBG", "playerTexture", "blip", "radarBG", "playerTexture", "blip" }, Drawn());
		Do("click MapbuttonOFF", "wait 0.1");
		Assert.Equal(new[] { "binocular" }, Drawn());
		Do("click MapbuttonOn", "wait 0.1");
		Assert.Equal(7, Drawn().Length);
	}

	[Fact]
	public void SoundEffectsFollowTheSoundSetting()
	{
		// Clicking soundOn stores sound 1, which means off, before the mission is entered.
		Do("click Settings", "wait 0.1", "click soundOn");
		Enter(1);
		Assert.Equal(0, Obj("Player").GetComponent<AudioSource>().volume);
		PlayerPrefs.SetInt("sound", 0);
		Do("wait 0.1");
		Assert.Equal(1, Obj("Player").GetComponent<AudioSource>().volume);
	}
}
