// The start: does Unity's part for the game's scripts. It builds each level's objects and wires
// the scripts' public fields and buttons as the scenes would, loads the menu (level 0), then runs
// one command a line from standard input until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Every object built for the loaded level, keyed by name, so that Obj hands back the same
	/// object for a name. The build hook clears it before each level is built.
	/// </summary>
	static Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	/// <summary>Each button object's handler, and the dialog or panel that holds the button, if any.</summary>
	static Dictionary<string, (GameObject holder, Action run)> buttons = new Dictionary<string, (GameObject, Action)>();

	/// <summary>
	/// Start builds the menu at once. The loop checks PlayerLoop.quit before it reads, so after a
	/// Quit no further line is read even if input remains.
	/// </summary>
	static void Main()
	{
		Start();
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
			Do(line, Console.Out);
	}

	public static void Start()
	{
		// PlayerLoop.Load calls this hook after the old level's objects are gone, so both tables
		// are emptied first. Level 0 is the menu; any other number is built as a mission.
		PlayerLoop.build = level => { made.Clear(); buttons.Clear(); if (level == 0) Menu(); else Mission(level); };
		// Load calls build right away, so the hook must be registered before this line.
		PlayerLoop.Load(0);
	}

	static void Menu()
	{
		// Wire gives MenuManager's unset object fields the objects named after them, such as
		// MenuButton, MissionMenu and SettingButton. The buttons below reuse those objects as
		// their holders.
		var menu = Wire(Obj("MenuManager").AddComponent<MenuManager>());
		// Obj returns the same object on the next line, so the AudioSource and the MusicMenu
		// script share one GameObject.
		Obj("MusicMenu").AddComponent<AudioSource>();
		Obj("MusicMenu").AddComponent<MusicMenu>();
		Obj("AdsInilization").AddComponent<AdsInilization>();
		var click = Obj("ButtonClick").AddComponent<ButtonClick>();
		Button("Play", menu.MenuButton, click.Play);
		Button("Settings", menu.MenuButton, click.Setting);
		// A null holder means the click only needs the button's own object to be active.
		Button("MissionButton", null, click.Mission);
		// Each lambda captures its own literal, so mission2 loads level 2 and so on.
		Button("mission1", menu.MissionMenu, () => click.LoadMission(1));
		Button("mission2", menu.MissionMenu, () => click.LoadMission(2));
		Button("mission3", menu.MissionMenu, () => click.LoadMission(3));
		// Each button is named for the state it shows and switches to the other one. For example,
		// clicking soundOn stores sound 1, which means off.
		Button("soundOn", menu.SettingButton, click.SoundOFF);
		Button("soundOff", menu.SettingButton, click.SoundON);
		Button("MusicOn", menu.SettingButton, click.MusicOFF);
		Button("MusicOff", menu.SettingButton, click.MusicON);
		Button("QuitButton", null, click.Quit);
	}

	static void Mission(int level)
	{
		var tank = Obj("Player");
		tank.tag = "PlayerP";
		tank.AddComponent<AudioSource>();
		Wire(tank.AddComponent<PlayerCollision>(), ("positiondestroy", tank));
		tank.AddComponent<FireSound>();
		tank.AddComponent<speedometer>();
		Obj("Slider").AddComponent<Slider>().value = 1;
		Obj("zoomScroll").AddComponent<Slider>().value = 1;
		// Enemy i stands about 155 * i away: only Enemy1 is within the radar's 200.
		for (int i = 1; i <= new[] { 0, 2, 4, 5 }[level]; i++)
		{
			// The table above gives levels 1, 2 and 3 two, four and five enemies. Slot 0 is never
			// read, because level 0 builds the menu.
			var enemy = Obj("Enemy" + i);
			enemy.tag = "enemy";
			enemy.transform.position = new Vector3(40 * i, 0, 150 * i);
			enemy.AddComponent<AudioSource>();
			// Each enemy's links point to its own numbered health bar and turret. Without them,
			// Wire's name default would make every enemy share one object called healthCube or
			// turret.
			Wire(enemy.AddComponent<EnemyHealth>(), ("healthCube", Obj("HealthBar" + i)), ("turret", Obj("Turret" + i)),
				("body", enemy.AddComponent<Rigidbody>()), ("positiondestroy", enemy), ("player", tank));
		}
		// closest is linked to null on purpose: an explicit link wins, so the field stays empty
		// instead of getting an object named closest. Each Radar call builds its own radar, both
		// centred on the tank.
		var control = Wire(Obj("GameManager").AddComponent<control_Manager>(), ("Player", tank), ("player", tank), ("pTank", tank),
			("reloadTexture", Obj("Slider")), ("closest", null), ("map", Radar("map", tank)), ("mp2", Radar("mp2", tank)));
		// GameButtonClick sits on the same GameManager object. It gets the very dialog objects
		// control_Manager was wired with, so both scripts and the click gate see one object per
		// dialog.
		var click = Wire(Obj("GameManager").AddComponent<GameButtonClick>(), ("pauseDialog", control.PauseDialog),
			("CompleteDialog", control.missioncomplete), ("FailedDialog", control.MissionFailed));
		Obj("AdsInilization2").AddComponent<AdsInilization2>();
		Obj("DemoScript").AddComponent<DemoScript>();
		// Prefabs and dialogs wait inactive.
		foreach (var waiting in new[] { "DesrtyParticle", "TurretDestroy", "PauseDialog", "missioncomplete", "MissionFailed" })
			made[waiting].SetActive(false);
		Button("pauseButton", null, click.pauseFunction);
		Button("AutoButton", null, click.Auto);
		Button("NonAutoButton", null, click.NON_Auto);
		Button("MapbuttonOn", null, click.MapON);
		Button("MapbuttonOFF", null, click.MapOFF);
		// Dialog buttons use their dialog as holder, so a click does nothing while that dialog is
		// hidden.
		Button("Resume", control.PauseDialog, click.Resume);
		Button("PauseRestart", control.PauseDialog, click.PauseRestart);
		Button("PauseMenu", control.PauseDialog, click.PauseMenu);
		Button("Next", control.missioncomplete, click.Next);
		Button("CompleteRestart", control.missioncomplete, click.CompleteRestart);
		Button("ComplteMenu", control.missioncomplete, click.ComplteMenu);
		Button("FailedRestart", control.MissionFailed, click.FailedRestart);
		Button("FailedMenu", control.MissionFailed, click.FailedMenu);
	}

	static Radar Radar(string name, GameObject centre) => Wire(Obj(name).AddComponent<Radar>(), ("centerObject", centre.transform));

	/// <summary>
	/// Find or create. Creating also adds the object to PlayerLoop.objects, so it joins the level
	/// even if no script ever looks at it.
	/// </summary>
	static GameObject Obj(string name) => made.TryGetValue(name, out var found) ? found : made[name] = new GameObject(name);

	static void Button(string name, GameObject holder, Action run)
	{
		// The object must exist because a click checks its active flag. Registering a name twice
		// keeps only the last handler.
		Obj(name);
		buttons[name] = (holder, run);
	}

	/// <summary>
	/// Sets the links given, then each public field still unset: to the object named as the field,
	/// to that object's component of the field's type, or to a blank asset of that name.
	/// </summary>
	static T Wire<T>(T script, params (string field, object value)[] links) where T : Component
	{
		// Only public instance fields whose type derives from UnityEngine.Object are filled.
		// Numbers, strings and bools are left as they are.
		foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
		{
			// A missing link comes back as the default tuple, whose field name is null. A given
			// link is set even when its value is null or the field already has a value.
			var link = links.FirstOrDefault(l => l.field == field.Name);
			if (link.field != null)
				field.SetValue(script, link.value);
			else if (field.GetValue(script) == null)
				field.SetValue(script, field.FieldType == typeof(GameObject) ? Obj(field.Name)
					: typeof(Component).IsAssignableFrom(field.FieldType) ? Obj(field.Name).GetComponent(field.FieldType) ?? Obj(field.Name).AddComponent(field.FieldType)
					: Named((UnityEngine.Object)Activator.CreateInstance(field.FieldType), field.Name));
		}
		return script;
	}

	/// <summary>
	/// The name is set so that Show and the tests can tell such assets apart.
	/// </summary>
	static UnityEngine.Object Named(UnityEngine.Object asset, string name)
	{
		asset.name = name;
		return asset;
	}

	/// <summary>Runs one command of the start; see the README.</summary>
	public static void Do(string line, TextWriter output)
	{
		// A blank line gives no words, so the switch matches nothing and is ignored, as is any
		// unknown command. A known command with missing arguments throws.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "wait":
				// Seconds become frames at 60 a second, rounded. For example, "wait 0.1" runs 6
				// frames and "wait 2.2" runs 132. A quit stops the wait early.
				for (int frames = (int)Math.Round(Number(words[1]) * 60); frames > 0 && !PlayerLoop.quit; frames--)
					PlayerLoop.Frame();
				break;
			case "key":
				// Frame clears Input after OnGUI, so a key is seen only by the next frame and
				// needs a wait after it.
				Input.keys.Add(words[1]);
				break;
			case "touch":
				Input.touches.Add(new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Began });
				break;
			case "click":
				// The click runs at once, outside any frame. Indexing made is safe because Button
				// registers into both tables together.
				if (buttons.TryGetValue(words[1], out var button) && made[words[1]].activeSelf && (button.holder == null || button.holder.activeSelf))
					button.run();
				break;
			case "slide":
				// An inactive or missing object, or one without a Slider, is ignored, and the
				// value is not clamped.
				var slider = GameObject.Find(words[1])?.GetComponent<Slider>();
				if (slider != null)
					slider.value = Number(words[2]);
				break;
			case "hit":
				var target = GameObject.Find(words[1]);
				if (target != null)
				{
					// Every MonoBehaviour on the target gets OnCollisionEnter with a collision
					// from an object named Bullet_AP. That object is queued for destroy and is
					// removed in the next frame's destroy pass.
					var shell = new GameObject("Bullet_AP");
					target.SendMessage("OnCollisionEnter", new Collision { gameObject = shell });
					UnityEngine.Object.Destroy(shell);
				}
				break;
			case "show":
				Show(output);
				break;
		}
	}

	/// <summary>
	/// Invariant culture, so "0.1" parses the same under any system locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Show(TextWriter output)
	{
		var active = PlayerLoop.objects.Where(g => g.activeSelf).ToList();
		var ads = AdsManager.SharedObject();
		output.WriteLine($"level {Application.loadedLevel}, timeScale {Time.timeScale}");
		output.WriteLine("active: " + string.Join(", ", active.Select(g => g.name)));
		foreach (var text in active.Select(g => g.GetComponent<Text>()).Where(t => t != null && !string.IsNullOrEmpty(t.text)))
			output.WriteLine($"text {text.gameObject.name}: {text.text}");
		foreach (var drawn in GUI.drawn)
			output.WriteLine($"drew {drawn.texture.name} {drawn.rect}");
		// Unlike the text lines, the volumes also include inactive objects.
		foreach (var audio in PlayerLoop.objects.Select(g => g.GetComponent<AudioSource>()).Where(a => a != null))
			output.WriteLine($"volume {audio.gameObject.name}: {audio.volume}");
		output.WriteLine($"ads: banner {(ads.bannerShown ? "shown" : "hidden")}; interstitials: {string.Join(", ", ads.shown)}; Unity ads: {Advertisement.shown}");
		output.WriteLine($"links: sendFireLink {control_Manager.sendFireLink}, sendZoomLink {control_Manager.sendZoomLink}, checkValue {control_Manager.checkValue}, " +
			$"AutoControl {control_Manager.AutoControl}, closestLink {(control_Manager.closestLink ? control_Manager.closestLink.name : "none")}");
		output.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.all.Select(p => $"{p.Key}={p.Value}")));
	}
}
