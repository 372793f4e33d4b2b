// The engine's part: builds the scene in code, runs frames and passes the player's touches from typed commands.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
	const string usage = "commands: start | bigger | restart | drag DX DY SECONDS | wait SECONDS | focus";
	/// <summary>
	/// build sets these on every scene load, so references kept from an earlier load point to
	/// objects that LoadScene has marked destroyed.
	/// </summary>
	public static GameObject hole, camera;
	public static GameObject[] fakePlayers, food;
	public static TextMeshPro popup;
	public static Mesh ground;

	public static void Main()
	{
		start();
		Console.WriteLine(usage);
		Console.WriteLine(screen());
		// Runs one command per input line until the input ends, printing the status line or the
		// usage text for each.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// A missing argument (an index past the end of words) or an unparsable number prints
			// the usage; any other exception is not caught here.
			try
			{
				Console.WriteLine(run(line));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(usage);
			}
		}
	}

	public static void start()
	{
		SceneManager.register("Game", build);
		SceneManager.LoadScene("Game");
	}

	public static string run(string command)
	{
		// Splitting drops repeated spaces; a blank line gives no words, so FirstOrDefault is null
		// and the switch falls to the usage text.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "start":
				return tap(UI.instance.menupanel, GameEngine.instance.clickStart);
			case "bigger":
				return tap(UI.instance.menupanel, GameEngine.instance.startBigger);
			case "restart":
				return tap(UI.instance.endpanel, GameEngine.instance.clickRestart);
			case "drag":
				// A drag presses at a fixed screen point for one frame, then holds the pointer
				// offset by DX, DY until release; that first frame clears Input.down. For "drag 0
				// 300 2", frames gives 64: one press frame, 63 held frames and one release frame.
				var touch = new Vector3(540, 960, 0);
				Input.mousePosition = touch;
				Input.down = true;
				Engine.frame();
				Input.mousePosition = touch + new Vector3(number(words[1]), number(words[2]), 0);
				// If SECONDS rounds to 0 frames, wait gets -1 and runs no frames, so the release
				// comes straight after the press.
				wait(frames(words[3]) - 1);
				Input.up = true;
				Engine.frame();
				break;
			case "wait":
				wait(frames(words[1]));
				break;
			case "focus":
				Engine.focus();
				break;
			default:
				return usage;
		}
		return screen();
	}

	public static string screen()
	{
		// Reports the first active panel, checked in menu, game, end order.
		var panel = new[] { UI.instance.menupanel, UI.instance.gamepanel, UI.instance.endpanel }.First(p => p.activeSelf);
		// Each triangle takes three indices, and a food object counts as fallen once its y is
		// below the ground plane.
		return $"{panel.name} | time {UI.instance.timeText.text} | score {UI.instance.scoreText.text} | {UI.instance.bestText.text} | hole {hole.transform.position} scale {hole.transform.localScale} | camera {camera.transform.position} | popup \"{popup.text}\" scale {popup.transform.localScale.x:0.00} | ground {ground.triangles.Length / 3} triangles | fallen {food.Count(f => f.transform.position.y < 0)}";
	}

	static float number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	/// <summary>
	/// Rounds to whole frames of deltaTime: with 1/32, 0.1 s gives 3.2, so 3 frames, and 1 s gives
	/// 32.
	/// </summary>
	static int frames(string seconds) => (int)Math.Round(number(seconds) / Time.deltaTime);

	static void wait(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.frame();
	}

	static string tap(GameObject panel, Action button)
	{
		// A button on a hidden panel is not pressed, and the message replaces the status line.
		if (!panel.activeSelf)
			return "that button is not on the screen";
		button();
		return screen();
	}

	static GameObject child(GameObject parent, string name, float y, float radius)
	{
		var g = new GameObject(name, parent.transform);
		g.transform.localPosition = new Vector3(0, y, 0);
		// A radius of 0 leaves the child with no collider; a positive radius makes it a trigger
		// sphere.
		if (radius > 0)
		{
			var collider = g.AddComponent<SphereCollider>();
			collider.isTrigger = true;
			collider.radius = radius;
		}
		return g;
	}

	static TextMeshProUGUI text(GameObject panel) => new GameObject("Text", panel.transform).AddComponent<TextMeshProUGUI>();

	static void build()
	{
		// A flat grid of 1 by 1 cells, two triangles each, from -20.5 to 20.5 on x and -20.25 to 20.75 on z.
		const int n = 41;
		// With n = 41 there are 42 × 42 = 1764 vertices and 1681 cells, so 3362 triangles.
		ground = new Mesh { vertices = new Vector3[(n + 1) * (n + 1)], triangles = new int[n * n * 6] };
		for (int i = 0; i < ground.vertices.Length; i++)
			ground.vertices[i] = new Vector3(i / (n + 1), 0, i % (n + 1));
		for (int c = 0; c < n * n; c++)
		{
			// Cell c has its first corner v at row c / n and column c % n; c = 41 gives v = 42,
			// and the cell's triangles also use v+1 along z, v+43 diagonally and v+42 along x.
			int v = c / n * (n + 1) + c % n;
			new[] { v, v + 1, v + n + 2, v, v + n + 2, v + n + 1 }.CopyTo(ground.triangles, c * 6);
		}
		var floor = new GameObject("Ground");
		floor.transform.position = new Vector3(-20.5f, 0, -20.25f);
		floor.AddComponent<MeshFilter>().mesh = ground;
		floor.AddComponent<MeshCollider>();

		hole = new GameObject("Player");
		hole.AddComponent<Player>();
		child(hole, "OuterCircle", 0, 2).AddComponent<OuterCircle>();
		child(hole, "InnerCircle", 0, 0.8f).AddComponent<InnerCircle>();
		child(hole, "Leviosa", 0.1f, 0).AddComponent<Leviosa>();
		// The ScoreScript child sits 3 below the hole, so its popup, 5 above that, is at y = 2 in
		// world space; the popup starts at zero scale.
		var score = child(hole, "ScoreScript", -3, 2);
		popup = child(score, "Popup", 5, 0).AddComponent<TextMeshPro>();
		popup.transform.localScale = Vector3.zero;
		score.AddComponent<ScoreScript>().scoreText = popup;

		fakePlayers = new[] { -10f, 10f }.Select(x =>
		{
			var fake = new GameObject("FakePlayer");
			// The two fake players start at (-10, 0, -10) and (10, 0, 10).
			fake.transform.position = new Vector3(x, 0, x);
			fake.AddComponent<FakePlayer>();
			child(fake, "Leviosa", 0.1f, 0).AddComponent<Leviosa>();
			child(fake, "OuterCircle", 0, 2).AddComponent<OuterCircle>();
			return fake;
		}).ToArray();

		// Three rows from the hole's start, along +z, +x and -z, at 2, 3 and 4 units.
		string[] tags = { "point8", "point5", "point3", "point1", "point2", "Untagged", "point4", "point6", "point7" };
		Vector3[] rows = { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1) };
		food = tags.Select((tag, k) =>
		{
			var f = new GameObject("Food") { tag = tag };
			// k / 3 picks the row and k % 3 the distance, so k = 4 gives (3, 0.3, 0). The 0.3 lift
			// equals the collider radius, so the downward ray in the physics step reaches the
			// ground and the food rests; gravity starts off.
			f.transform.position = rows[k / 3] * (2 + k % 3) + new Vector3(0, 0.3f, 0);
			f.AddComponent<Rigidbody>().useGravity = false;
			f.AddComponent<SphereCollider>().radius = 0.3f;
			return f;
		}).ToArray();

		camera = new GameObject("Camera");
		// The camera starts 10 above and 8 behind the hole, which is at the origin.
		camera.transform.position = new Vector3(0, 10, -8);
		camera.AddComponent<Camera>().player = hole;

		var ui = new GameObject("UI").AddComponent<UI>();
		ui.menupanel = new GameObject("menu");
		ui.gamepanel = new GameObject("game");
		ui.endpanel = new GameObject("end");
		// Only the menu panel starts active, and screen relies on at least one panel being active.
		ui.gamepanel.SetActive(false);
		ui.endpanel.SetActive(false);
		ui.timeText = text(ui.gamepanel);
		ui.scoreText = text(ui.gamepanel);
		ui.bestText = text(ui.gamepanel);
		ui.scoreEndText = text(ui.endpanel);

		// AddComponent has already sent Awake by the time player is assigned, so only later
		// messages such as Start can see it.
		new GameObject("GameEngine").AddComponent<GameEngine>().player = hole;
	}
}
