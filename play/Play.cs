// Does the host's part: builds in code the objects the engine's scene would hold, registers
// the assets that Resources.Load names, then runs frames with the keys read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Play
{
	/// <summary>
	/// The five stem names that Status reports. BuildScene gives each a child of Game with an
	/// AudioSource, and also a sixth child, Twinkle, which Status never lists.
	/// </summary>
	static readonly string[] stems = { "Piano", "Harp", "Drums", "Glock", "Strings" };

	public static void Main(string[] args)
	{
		// With the invariant culture, the F1 and F2 numbers in Status and the Rect and Vector3
		// strings use a dot whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The first argument, if given, is the Random seed and must be an integer. Without it,
		// each run takes a different seed from the tick count.
		BuildScene(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var keys = new List<KeyCode>();
			// A command needs exactly two fields, the second a non-negative integer: 'D,Space 50'
			// holds D and Space for 50 frames, and '- 10' holds nothing for 10.
			bool aButton = false, readable = parts.Length == 2 && int.TryParse(parts[1], out int frames) && frames >= 0;
			if (readable && parts[0] != "-")
				foreach (string name in parts[0].Split(','))
				{
					// AButton is an axis, not a KeyCode. Any other name must parse
					// case-sensitively as a KeyCode other than None, and one bad name rejects the
					// whole line, leaving the last good keys held.
					if (name == "AButton")
						aButton = true;
					else if (Enum.TryParse(name, out KeyCode key) && key != KeyCode.None)
						keys.Add(key);
					else
						readable = false;
				}
			if (!readable)
			{
				Console.WriteLine("cannot read '" + line + "': expected KEYS FRAMES, as in 'D,Space 50' or '- 10'");
				continue;
			}
			// Hold replaces the held set, and only keys missing from the previous command count as
			// pressed down. Step clears that after one frame, so 'D 10' sent twice in a row
			// presses D once.
			Input.Hold(keys.ToArray());
			// This is set on every command, so a command that leaves out AButton releases it; a
			// count of 0 then prints the status without stepping.
			Input.SetAxis("AButton", aButton ? 1 : 0);
			for (int i = int.Parse(parts[1]); i > 0; i--)
				Scene.Step();
			Console.WriteLine(Status());
		}
	}

	/// <summary>A fresh scene in the order the game's scene holds it, and the assets.</summary>
	public static void BuildScene(int seed)
	{
		// Reset must come first, since every new GameObject joins the scene; it also empties the
		// assets and input and reseeds Random.
		Scene.Reset(seed);

		var game = new GameObject("Game") { tag = "Game" };
		game.AddComponent<Setup>();
		game.AddComponent<AlertText>();
		foreach (string stem in stems.Append("Twinkle"))
			Child(game, stem).AddComponent<AudioSource>();

		new GameObject("Prefabs") { tag = "Prefabs" };

		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -100);
		cam.AddComponent<Camera>();
		var shift0 = cam.AddComponent<CameraShift0>();
		shift0.startborder = 0; shift0.farborder = shift0.farinit = 180; shift0.borderline = 135; shift0.endborder = 552;

		var player = new GameObject("Player") { tag = "Player" };
		// The stub's overlap test uses localScale as box size, so the ball is a 10-unit cube;
		// against a 5-wide wall it touches when centres are under 7.5 apart in x.
		player.transform.localScale = new Vector3(10, 10, 10);
		player.AddComponent<Player>();
		player.AddComponent<Cubes>().wush = Child(player, "Wush").AddComponent<AudioSource>();
		var body = player.AddComponent<Rigidbody>();
		// With drag 2 and 0.02 s steps, the stub multiplies velocity by 0.96 each frame, so with
		// no force a speed of 50 falls to 48.
		body.mass = 1; body.drag = 2;
		player.AddComponent<Collider>();
		player.AddComponent<ParticleSystem>();
		Child(player, "Halo");
		// This is named as Instantiate names a top-level copy. Its Trail keeps the default states,
		// 0, unlike the registered trails below.
		var trail = Child(player, "Trail(Clone)");
		trail.tag = "Trail";
		trail.AddComponent<Trail>();

		var starter = new GameObject("Starter");
		starter.transform.position = new Vector3(30, 0, 0);
		starter.transform.localScale = new Vector3(6, 6, 6);
		starter.AddComponent<Starter>();
		starter.AddComponent<Renderer>();
		starter.AddComponent<Collider>().isTrigger = true;

		var wall = Asset("Wall", "Wall");
		wall.AddComponent<Wall>();
		wall.AddComponent<Renderer>();
		wall.AddComponent<Collider>();
		wall.transform.localScale = new Vector3(5, 30, 10);

		var ball = Asset("ColorBall", "ColorBall");
		ball.AddComponent<Pickup>();
		ball.AddComponent<Renderer>();
		ball.AddComponent<Collider>().isTrigger = true;
		ball.transform.localScale = new Vector3(6, 6, 6);

		// Colour i gets states i + 1 through a plain int cast, from Navy 1 to Yellow 5.
		string[] colours = { "Navy", "Periwinkle", "Cyan", "Pink", "Yellow" };
		for (int i = 0; i < colours.Length; i++)
		{
			var t = Asset("Trails/L01/" + colours[i], colours[i]);
			t.tag = "Trail";
			var colourTrail = t.AddComponent<Trail>();
			colourTrail.myColorState = (Trail.ColorState)(i + 1);
			colourTrail.myMusicState = (Trail.MusicState)(i + 1);
		}

		// Each camera asset starts at the previous endborder, so the sections run 0, 552, 1104,
		// 1470, 1650, 1830 and end at 2630.
		var s1 = CameraAsset("Cam1").AddComponent<CameraShift1>();
		s1.startborder = 552; s1.farborder = s1.farinit = 732; s1.endborder = 1104;
		var s2 = CameraAsset("Cam2").AddComponent<CameraShift2>();
		s2.startborder = 1104; s2.farborder = 1284; s2.borderline = 135; s2.endborder = 1470;
		var s3a = CameraAsset("Cam3").AddComponent<CameraShift3a>();
		s3a.startborder = 1470; s3a.endborder = 1650;
		var s3b = CameraAsset("Cam4").AddComponent<CameraShift3b>();
		s3b.startborder = 1650; s3b.endborder = 1830;
		var s4 = CameraAsset("Cam5").AddComponent<CameraShift4>();
		s4.startborder = 1830; s4.farborder = 2030; s4.endborder = 2630;
	}

	/// <summary>
	/// The stub's parent setter keeps world position, so the child stays at the origin; every
	/// parent here is still at the origin, so its local position is zero too.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// The constructor puts the object in the scene and Register takes it out again, so it is
	/// neither stepped nor found, and Resources.Load by path, which may differ from its name,
	/// returns it.
	/// </summary>
	static GameObject Asset(string path, string name)
	{
		var asset = new GameObject(name);
		Resources.Register(path, asset);
		return asset;
	}

	static GameObject CameraAsset(string name)
	{
		var cam = Asset(name, name);
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>Frame and time; the ball's place, controls and trail; the stems heard; the cameras; the GUI texts.</summary>
	static string Status()
	{
		GameObject ball = GameObject.FindGameObjectWithTag("Player");
		Vector3 at = ball.transform.position;
		string trail = ball.transform.Cast<Transform>().FirstOrDefault(c => c.tag == "Trail")?.gameObject.name ?? "none";
		// A stem counts only while its source is playing and unmuted; the property pattern is also
		// false for a null component.
		var heard = stems.Where(s => GameObject.Find("Game").transform.FindChild(s).GetComponent<AudioSource>() is { isPlaying: true, mute: false });
		// Each live object with a Camera is shown with the type of its first script, such as a
		// shift script, and its viewport rect.
		var cameras = Scene.Objects.Where(o => o.camera != null)
			.Select(o => $"{o.name} {o.GetComponent<MonoBehaviour>()?.GetType().Name ?? "none"} {o.camera.rect}");
		// Only the last frame's labels are here. Image labels have null text and drop out, and
		// Distinct folds copies of the same text into one.
		var texts = GUI.Drawn.Select(l => l.text).Where(t => !string.IsNullOrEmpty(t)).Distinct();
		return $"frame {Scene.frame} t={Time.realtimeSinceStartup:F2}s | ball x={at.x:F1} y={at.y:F1} {ball.GetComponent<Player>().myOrientation}"
			+ $" | trail {trail} | stems {string.Join(",", heard.DefaultIfEmpty("none"))}"
			+ $" | cameras {string.Join("; ", cameras)} | gui {string.Join(" / ", texts.DefaultIfEmpty("none"))}";
	}
}
