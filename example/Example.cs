// The start: does Unity's part for the scripts in src/, on the engine stand-in. Each scene is built from blank
// objects with the scripts on them and the fields that they read set; typed commands are the player's taps,
// keys and collisions, and after each one frame runs and what the player would see is printed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Prefs are loaded from a file beside the program before the first scene is built, and lines
	/// are read until Application.Quit sets Engine.quit or the input ends.
	/// </summary>
	public static void Main()
	{
		// This must come before Start, because Engine.Load runs the first scene's Awake and Start,
		// and they should see the stored values rather than the defaults.
		PlayerPrefs.KeepIn(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start()
	{
		// Array order is build order: Engine.Load(0) opens the menu, Application.LoadLevel looks
		// scenes up here by index or name, and Show prints the name found at
		// Application.loadedLevel.
		Engine.scenes = new (string, Action)[] { ("Mainmenu", Mainmenu), ("ModeLevels", ModeLevels), ("Carselections", Carselections), ("levelone", Levelone) };
		Engine.quit = false;
		Engine.Load(0);
		Show();
	}

	/// <summary>`NAME [ARG]`, `key KEY`, `wait SECONDS` or `finish`; then one frame, and the screen.</summary>
	public static void Command(string line)
	{
		// Runs of spaces give no empty words, and a blank line runs no frame and prints nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try
		{
			// A missing argument, an unknown key name or an unreadable number throws one of the
			// caught exceptions. For wait, the loop runs one frame fewer than seconds divided by
			// step, because the frame after the command makes up the rest: wait 6 is 300 frames of
			// 0.02 s, and wait 0.02 is just that one frame.
			if (words[0] == "key") Engine.Press(Enum.Parse<KeyCode>(words[1]));
			else if (words[0] == "wait")
				for (int i = 1; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.step); i++) Engine.Frame();
			else if (words[0] == "finish")
			{
				// This acts as the car reaching the finish. The first collisionlvlcomplete gets
				// OnTriggerEnter with the collider of the first active object tagged playernew,
				// which is the body of the car now shown. If either one is missing, nothing
				// happens.
				var finish = Find<collisionlvlcomplete>();
				var car = GameObject.FindGameObjectWithTag("playernew");
				if (finish != null && car != null) Engine.Trigger(finish.gameObject, car.GetComponent<Collider>());
			}
			else Press(words[0], words.ElementAtOrDefault(1));
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("Not understood: " + line);
			return;
		}
		// A scene that has just loaded is seen after its first frame.
		if (Engine.Frame()) Engine.Frame();
		Show();
	}

	/// <summary>
	/// The search goes through behaviours in the order their objects were created and calls the
	/// first one that declares a public instance method of that name. DeclaredOnly keeps inherited
	/// members such as Invoke or print from matching. A one-parameter method gets the second word,
	/// or null when there is none.
	/// </summary>
	static void Press(string name, string arg)
	{
		foreach (var b in Engine.Behaviours())
		{
			var method = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method == null) continue;
			Engine.Call(b, name, method.GetParameters().Length == 1 ? new object[] { arg } : new object[0]);
			return;
		}
		Console.WriteLine("No script in this scene has " + name);
	}

	public static T Find<T>() where T : Component
	{
		// Hidden objects are searched too, in creation order, and null comes back when no object
		// has a T.
		return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	/// <summary>
	/// The printout shows the scene, the time scale and the volume, then the active top-level
	/// objects, the active texts and the pressable level buttons numbered from 1. Last comes the
	/// active Player's position with the camera rig's, which expects Main Camera two levels below
	/// its rig.
	/// </summary>
	static void Show()
	{
		var shown = Engine.objects.Where(o => o.activeInHierarchy).ToList();
		Console.WriteLine("[" + Engine.scenes[Application.loadedLevel].name + "] speed " + Time.timeScale + ", volume " + AudioListener.volume);
		Console.WriteLine("shown: " + string.Join(", ", shown.Where(o => o.transform.parent == null).Select(o => o.name)));
		foreach (var text in shown.Select(o => o.GetComponent<Text>()).Where(t => t != null))
			Console.WriteLine(text.gameObject.name + ": " + text.text);
		var levels = Find<levelselection>();
		if (levels != null)
			foreach (var group in new[] { levels.levelselectionssobj, levels.levelselectionssobjtwo })
				Console.WriteLine(group.name + " can press: " + string.Join(" ", Enumerable.Range(0, 10).Where(i => group.transform.GetChild(i).GetComponent<Button>().interactable).Select(i => i + 1)));
		var player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
			Console.WriteLine(player.name + " at " + player.transform.position + ", camera at " + Camera.main.transform.parent.parent.position);
	}

	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.SetActive(active);
		return o;
	}

	static T Script<T>(string name) where T : MonoBehaviour { return Obj(name).AddComponent<T>(); }

	// Sets each named field of the script to a new object of that name, or to its component of the field's type.
	static void Wire(MonoBehaviour script, string fields, Transform parent = null)
	{
		foreach (var name in fields.Split(' '))
		{
			var field = script.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			var o = Obj(name, parent);
			field.SetValue(script, field.FieldType == typeof(GameObject) ? o : o.GetComponent(field.FieldType) ?? o.AddComponent(field.FieldType));
		}
	}

	static void Mainmenu()
	{
		var menu = Script<Mainmenu>("Mainmenu");
		Wire(menu, "levelquitpanel");
		menu.levelquitpanel.SetActive(false);
	}

	/// <summary>
	/// The panels must be wired first, since the button groups go under them. Each group then gets
	/// ten buttons, none pressable, so child index i is level i plus one.
	/// </summary>
	static void ModeLevels()
	{
		var levels = Script<levelselection>("levelselection");
		Wire(levels, "modemainpanel freepanellevels timepanellevels");
		Wire(levels, "levelselectionssobj", levels.freepanellevels.transform);
		Wire(levels, "levelselectionssobjtwo", levels.timepanellevels.transform);
		foreach (var group in new[] { levels.levelselectionssobj, levels.levelselectionssobjtwo })
			for (int i = 1; i <= 10; i++)
				Obj("level" + i, group.transform).AddComponent<Button>().interactable = false;
	}

	static void Carselections()
	{
		var showroom = Script<carshowroom>("carshowroom");
		showroom.Cars = Enumerable.Range(1, 4).Select(i => Obj("car" + i, null, i == 1)).ToArray();
		Wire(showroom, "price score lockbtn Playbtn buybtn isloading");
		showroom.isloading.SetActive(false);
	}

	static void Levelone()
	{
		// Each of the four hidden cars is tagged Player and has a child body tagged playernew,
		// which holds the Collider that the finish command passes.
		var manager = Script<Gamemanager>("Gamemanager");
		manager.Cars = Enumerable.Range(1, 4).Select(i =>
		{
			var car = Obj("car" + i, null, false);
			car.tag = "Player";
			var body = Obj("playernew", car.transform);
			body.tag = "playernew";
			body.AddComponent<Collider>();
			return car;
		}).ToArray();
		Wire(manager, "positionplayer pausepanel completepanel failpanel instructionpanel particlesnitro Timermodeobject cylindertimeobjects nitroboostimg");
		Wire(manager, "timermaintext", manager.Timermodeobject.transform);
		for (int i = 0; i < 10; i++)
		{
			// Spawn i+1 sits at (20i, 0, 50i) and is turned 0.2i radians about y. The quaternion
			// is unit length for any i, and spawn2, for example, sits at (20, 0, 50).
			var spawn = Obj("spawn" + (i + 1), manager.positionplayer.transform).transform;
			spawn.position = new Vector3(20 * i, 0, 50 * i);
			spawn.rotation = new Quaternion(0, MathF.Sin(0.1f * i), 0, MathF.Cos(0.1f * i));
		}

		var finish = Script<collisionlvlcomplete>("finish");
		Wire(finish, "soundsource", finish.transform);
		finish.levelcompltesoundfire = new AudioClip { name = "levelcompltesoundfire" };
		Wire(finish, "particleslvlone particleslvltwo particleslvlthree particleslvlfour particleslvlfive particleslvlsix particleslvlseven particleslvleight particleslvlnine particleslvlten");

		var rig = Obj("camerarig");
		// Main Camera sits under camerapivot, which sits under camerarig, so Show and the tests
		// reach the rig as its parent's parent.
		var camera = Obj("Main Camera", Obj("camerapivot", rig.transform).transform);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		var ease = Script<VehicleCameraLerp>("VehicleCameraLerp");
		Wire(ease, "CameraPosition");
		ease.CameraPosition.position = new Vector3(0, 5, -10);
		ease.CameraPosition.rotation = new Quaternion(0.2f, 0, 0, 0.98f);
		// In the game the car's own script sets this; here the camera eases in from the level's start.
		VehicleCameraLerp.isPos = true;

		var countdown = Script<animationthretwoone>("countdown");
		Wire(countdown, "hud lightsobjects");
		countdown.hud.SetActive(false);
	}
}
