// The start, doing the engine's part: builds Level1 with every script of src/ on its objects, then
// reads commands from standard input, one a line, and prints the level's state after each.
using System;
using System.Linq;
using UnityEngine;

var level = new Level();
for (string line; (line = Console.ReadLine()) != null;)
	Console.WriteLine(level.Run(line));

public class Level
{
	static readonly string[] Shown = { "butttons", "pause", "complete", "failed", "loading", "player", "cam1", "cam2", "cam3",
		"SmoothCamera", "Animatedcamera", "PingPongCam", "rider", "maincam1", "c2" };
	public readonly GAMEStates states;
	readonly Transform uicam, bar;

	public Level()
	{
		GameObject.all.Clear();
		Application.levels = new[] { "MenuScene" }.Concat(Enumerable.Range(1, 10).Select(i => "Level" + i)).ToArray();
		Application.loadedLevel = 1;

		// The UI camera looks along +z at the buttons, far above the level. Panels come before
		// their buttons, so "pause" names the panel where the name is looked up among all objects.
		var gameStates = Obj("GAMEStates");
		var buttons = gameStates.AddComponent<ButtonsRaycasting>();
		states = gameStates.AddComponent<GAMEStates>();
		buttons.uicam = Obj("uicam", 0, 1000, -10).AddComponent<Camera>();
		uicam = buttons.uicam.transform;
		states.butttons = Obj("butttons");
		states.pause = Hidden("pause");
		states.complete = Hidden("complete");
		states.failed = Hidden("failed");
		states.loading = Hidden("loading");
		Buttons(states.butttons, 1000, "shoot", "camera", "pause");
		Buttons(states.pause, 1002, "resume", "restart", "menu", "rate");
		Buttons(states.complete, 1004, "next");
		Buttons(states.failed, 1006, "restart", "menu");
		buttons.cam1 = Obj("cam1");
		buttons.cam2 = Hidden("cam2");
		buttons.cam3 = Hidden("cam3");
		states.killedEnemiestxt = Obj("kills").AddComponent<TextMesh>();
		states.totalkilledtxt = Obj("total").AddComponent<TextMesh>();

		// The player's gun looks along +z, where two enemies pace across its line between markers.
		states.player = Obj("player");
		var health = states.player.AddComponent<playerhealth>();
		health.states = states;
		health.helthtxt = bar = Obj("healthbar").transform;
		Obj("gun", 0, 0, 0, states.player).AddComponent<GunHanddle>();
		foreach (var z in new[] { 10, 20 })
		{
			Box("enemy", 0, 0, z, "enemy").AddComponent<enemyPatrol>().transform.localEulerAngles = new Vector3(0, 90, 0);
			Box("move", 6, 1, z);
			Box("move", -6, 1, z);
		}
		states.tootalenemykill = 2;

		// The rickshaw starts to patrol at frame 200, into its camera switch and stop triggers.
		var rickshaw = Box("rickshaw", 0, 100, 0);
		rickshaw.AddComponent<Rigidbody>().isKinematic = true;
		rickshaw.AddComponent<enemyPatrol>().enabled = false;
		var ride = rickshaw.AddComponent<enemyInstantiate>();
		ride.EnemyRickshaw = rickshaw;
		ride.enemy = Hidden("rider");
		ride.SmoothCamera = Obj("SmoothCamera");
		ride.Animatedcamera = Obj("Animatedcamera");
		ride.PingPongCam = Obj("PingPongCam");
		Box("CamSwitchpoint", 0, 100, 2, trigger: true);
		Box("ristoppoint", 0, 100, 4, "ristoppoint", true);

		var civilian = Obj("civilian", 0, 200, 0).AddComponent<civilianMove>();
		civilian.anim = civilian.gameObject.AddComponent<Animator>();
		civilian.run = new RuntimeAnimatorController { name = "run" };
		Box("move", 0, 201, 10);

		var walker = Obj("ExampleClass", 0, 300, 0).AddComponent<ExampleClass>();
		walker.maincam1 = Hidden("maincam1");
		walker.c2 = Obj("c2");
		Box("c2hardel", 0, 300, 11, "c2hardel");
		Box("bond", 0, 301, 6);

		Obj("ExampleClass1", 0, 400, 0).AddComponent<ExampleClass1>();
		RootMotion<Exampleclass2>(500);
		RootMotion<Exampleclass3>(600);
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		g.transform.parent = parent?.transform;
		return g;
	}

	static GameObject Hidden(string name)
	{
		var g = Obj(name);
		g.SetActive(false);
		return g;
	}

	static GameObject Box(string name, float x, float y, float z, string tag = "Untagged", bool trigger = false)
	{
		var g = Obj(name, x, y, z);
		g.tag = tag;
		g.AddComponent<Collider>().isTrigger = trigger;
		return g;
	}

	static void Buttons(GameObject panel, float y, params string[] names)
	{
		for (int i = 0; i < names.Length; i++)
		{
			var button = Obj(names[i], 2 * i, y, 0, panel);
			button.AddComponent<Collider>();
			button.AddComponent<SpriteRenderer>();
		}
	}

	// Heads along -x by root motion at speed 2, with a "bond" marker 10 units ahead.
	static void RootMotion<T>(float y) where T : MonoBehaviour, new()
	{
		var g = Obj(typeof(T).Name, 0, y, 0);
		g.transform.localEulerAngles = new Vector3(0, 270, 0);
		g.AddComponent<Animator>().SetFloat("speed", 2);
		g.AddComponent<T>();
		Box("bond", -10, y + 1, 0, "bond");
	}

	public static GameObject Find(string name) => GameObject.all.Find(g => g.name == name);

	// One frame with the mouse pressed (or released) on the active button of that name, through the UI camera.
	public bool Press(string name, bool down)
	{
		var button = GameObject.Find(name);
		if (button?.GetComponent<SpriteRenderer>() == null)
			return false;
		Input.mousePosition = button.transform.position - uicam.position;
		if (down)
			Input.mouseDown = true;
		else
			Input.mouseUp = true;
		Engine.Frame();
		return true;
	}

	public string Run(string command)
	{
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
		string said = "";
		switch (words[0])
		{
			case "tap":
				if (Press(words[1], true))
					Press(words[1], false);
				else
					said = "no active button " + words[1] + "\n";
				break;
			case "esc":
				Input.key = KeyCode.Escape;
				Engine.Frame();
				break;
			case "wait":
				for (int i = int.Parse(words[1]); i > 0; i--)
					Engine.Frame();
				break;
			case "hurt":
				for (int i = int.Parse(words[1]); i > 0; i--)
					playerhealth.sethealth();
				break;
			case "show":
				var g = Find(words[1]);
				var t = g?.transform;
				said = g == null ? "no object " + words[1] + "\n" : $"{g.name}: {(g.activeInHierarchy ? "active" : "inactive")} at {t.position} heading {t.localEulerAngles.y} scale {t.localScale} {g.GetComponent<TextMesh>()?.text}\n";
				break;
			default:
				said = "commands: tap NAME, esc, wait N, hurt N, show NAME\n";
				break;
		}
		return said + $"{Application.loadedLevelName}{(Application.levelToLoad == null ? "" : " loading " + Application.levelToLoad)} time={Time.timeScale}"
			+ $" kills={states.killedEnemiestxt.text}/{states.totalkilledtxt.text} health={bar.localScale.x} on:" + string.Concat(Shown.Where(n => Find(n).activeSelf).Select(n => " " + n));
	}
}
