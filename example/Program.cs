// Runs the game, doing the engine's part for the game's scripts. It builds the scenes and the
// shape prefabs in code, runs frames, and feeds pointer input and button presses typed on
// standard input: down X Y, move X Y, up, wait S, press OBJECT METHOD.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the part of the engine's host: Main builds and loads the scenes through Start, then each
/// typed line goes to Run, which runs frames and prints the state through Print.
/// </summary>
public static class Program {
	public const string firstScene = "First";
	/// <summary>
	/// The shape prefabs of world 1, built once in Start; the prefab at index n - 1 is played as
	/// level n.
	/// </summary>
	static GameObject[] shapes;

	public static void Main() {
		// Level 1 is always the one played; there is no command that picks another level.
		Start(1);
		Print();
		string command;
		// Console.ReadLine gives null at the end of input, which ends the program.
		while ((command = Console.ReadLine()) != null)
			Run(command);
	}

	/// <summary>
	/// Registers the scenes, loads the first one, then selects world 1 and the level as the menus
	/// would, and loads the levels scene and the game scene.
	/// </summary>
	public static void Start(int level) {
		// Each shape's dots are x, y pairs, and its lines are triples of dot ID, dot ID and
		// connection count. For example, Triangle's 1, 2, 1 is a line from (0, 0) to (4, 0) that
		// takes one connection, and its 3, 1, 1 closes the triangle.
		shapes = new[] {
			BuildShape("Triangle", true, new float[] { 0, 0, 4, 0, 2, 3 }, new[] { 1, 2, 1, 2, 3, 1, 3, 1, 1 }),
			BuildShape("Corner", true, new float[] { 0, 0, 4, 0, 4, 3 }, new[] { 1, 2, 2, 2, 3, 1 }),
			BuildShape("Roof", false, new float[] { 0, 0, 2, 3, 4, 0 }, new[] { 1, 2, 1, 2, 3, 1 })
		};
		// The builders must be registered before any Load, because the engine runs the builder
		// registered under the scene's name when it loads a scene.
		Engine.scenes[firstScene] = BuildFirstScene;
		Engine.scenes[Scenes.levelsScene] = BuildLevelsScene;
		Engine.scenes[Scenes.gameScene] = BuildGameScene;
		Load(firstScene);
		// This only finds the world while the first scene is loaded, because FindObjectsOfType
		// searches only active objects of the loaded scenes.
		World.selectedWorld = ((World[])Object.FindObjectsOfType(typeof(World))).First(world => world.ID == 1);
		Load(Scenes.levelsScene);
		// LevelsTable.Awake fills tableLevels in level order, so level 1 is at index 0. A level
		// above the number of shapes fails here.
		TableLevel.selectedLevel = LevelsTable.tableLevels[level - 1];
		Load(Scenes.gameScene);
	}

	/// <summary>
	/// LoadLevel only queues the scene; the frame that follows builds it, wakes its components and
	/// runs their first Start and Update.
	/// </summary>
	static void Load(string scene) {
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	/// <summary>
	/// This makes a new object under parent and returns the component added to it; with no parent,
	/// the object is a root of the scene.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new() {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	//dots are x, y pairs with IDs from 1; lines are triples: dot ID, dot ID, connections
	static GameObject BuildShape(string name, bool useNumbers, float[] dots, int[] lines) {
		// The star periods are seconds: a level done within 10 seconds earns three stars, and
		// within 20 earns two.
		Shape shape = Add<Shape>(name);
		shape.useNumbers = useNumbers;
		shape.threeStarsTimePeriod = 10;
		shape.twoStarsTimePeriod = 20;
		shape.initialLineColor = new Color(0.5f, 0.5f, 0.5f);
		shape.connectLineColors = new[] { new Color(1, 0.5f, 0), new Color(1, 0, 0) };
		for (int i = 0; i < dots.Length / 2; i++) {
			Dot dot = Add<Dot>("Dot " + (i + 1), shape.transform);
			dot.ID = i + 1;
			dot.gameObject.tag = "Dot";
			dot.transform.position = new Vector3(dots[2 * i], dots[2 * i + 1], 0);
			dot.gameObject.AddComponent<CircleCollider2D>();
			dot.gameObject.AddComponent<Animator>();
			// This child is where a dot's counter text goes, and Print reads it back through
			// GetComponentInChildren.
			Add<TextMesh>("title", dot.transform);
		}
		for (int i = 0; i < lines.Length; i += 3) {
			Line line = Add<Line>("Line " + lines[i] + "-" + lines[i + 1], shape.transform);
			line.firstDotID = lines[i];
			line.secondDotID = lines[i + 1];
			line.numberOfConnections = lines[i + 2];
			line.gameObject.AddComponent<SpriteRenderer>();
		}
		// As an asset, the prefab is kept out of every scene, so its dots and lines are neither
		// found nor started until it is copied.
		return Engine.MakeAsset(shape.gameObject);
	}

	static Camera BuildCamera() {
		Camera camera = Add<Camera>("Main Camera");
		// The tag lets Camera.main find this camera.
		camera.gameObject.tag = "MainCamera";
		return camera;
	}

	//the general canvas, with the privacy panel and its buttons
	static void BuildCanvas(Camera camera) {
		Canvas canvas = Add<Canvas>("GeneralCanvas");
		canvas.worldCamera = camera;
		// Two sources are added, one for music and one for effects, in that order.
		canvas.gameObject.AddComponent<AudioSource>();//music
		canvas.gameObject.AddComponent<AudioSource>();//effects
		canvas.gameObject.AddComponent<GeneralCanvas>().lazerSound = Clip("lazer");
		GameObject privacyPanel = new GameObject("PrivacyPanel");
		privacyPanel.transform.parent = canvas.transform;
		// The panel starts hidden. Print reports it only once it is active, because
		// GameObject.Find skips inactive objects.
		privacyPanel.SetActive(false);
		Add<WelmeZoPrivacy>("Privacy", canvas.transform).privacyPanel = privacyPanel;
	}

	//the canvas comes before the ads: Unity fixes no order for the Starts of a scene
	static void BuildFirstScene() {
		BuildCanvas(BuildCamera());
		Add<WelmeZoAdmob>("WelmeZoAdmob");
		Add<DataManager>("DataManager");
		World world = Add<World>("World");
		world.ID = 1;
		world.title = "Shapes";
		world.shapes = shapes;
	}

	static void BuildLevelsScene() {
		BuildCamera();
		Add<LevelsTable>("LevelsTable");
	}

	static void BuildGameScene() {
		BuildCanvas(BuildCamera());
		StarTimer starTimer = Add<StarTimer>("StarsTimerManager");
		starTimer.star3 = Add<Image>("Star3", starTimer.transform);
		starTimer.star2 = Add<Image>("Star2", starTimer.transform);
		GameManager game = Add<GameManager>("GameManager");
		game.timer = game.gameObject.AddComponent<Timer>();
		game.draggingLine = game.gameObject.AddComponent<DraggingLine>();
		game.shapeParent = new GameObject("ShapeParent").transform;
		// The win dialog gets three star objects and starts hidden, so Print shows it only after
		// something activates it.
		game.winDialog = Add<WinDialog>("WinDialog");
		game.winDialog.stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			game.winDialog.stars[i] = new GameObject("Star");
			game.winDialog.stars[i].transform.parent = game.winDialog.transform;
		}
		game.winDialog.gameObject.SetActive(false);
		game.draggingElement = Add<SpriteRenderer>("DraggingElement").transform;
		game.brightElement = new GameObject("BrightElement").transform;
		game.worldTitle = Add<Text>("WorldTitle");
		game.levelNumber = Add<Text>("LevelNumber");
		game.finishSFX = Clip("finish");
		game.connectedSFX = Clip("connected");
		game.levelLockedSFX = Clip("locked");
		game.enableVibration = true;
		// BlackArea hides itself in Awake until it is shown.
		Add<BlackArea>("BlackArea");
	}

	/// <summary>
	/// Runs one typed command, then prints what a player sees.
	/// </summary>
	public static void Run(string command) {
		// Empty entries are dropped, so extra spaces are ignored and a blank line does nothing.
		string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		if (words.Length == 0)
			return;
		switch (words[0]) {
			case "down":
			case "move":
				// When a number is missing or cannot be parsed, no frame is run and nothing is
				// printed.
				if (!Number(words, 1, out x) || !Number(words, 2, out y))
					return;
				Input.mousePosition = new Vector3(x, y, 0);
				// A move sets no button press. The frame clears both button flags at its end, so a
				// press lasts one frame.
				Input.mouseButtonDown = words[0] == "down";
				Engine.Frame();
				break;
			case "up":
				Input.mouseButtonUp = true;
				Engine.Frame();
				break;
			case "wait":
				if (!Number(words, 1, out x))
					return;
				// The frame count is x divided by the frame length, rounded. With 0.125 seconds a
				// frame, wait 1 runs 8 frames, and wait 0.01 runs none.
				for (int frame = 0; frame < Math.Round(x / Time.deltaTime); frame++)
					Engine.Frame();
				break;
			case "press":
				if (words.Length < 3) {
					Console.WriteLine("press needs an object and a method");
					return;
				}
				Press(words[1], words[2]);
				Engine.Frame();
				break;
			// An unknown command runs no frame and prints no state.
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return;
		}
		Print();
	}

	static bool Number(string[] words, int index, out float number) {
		number = 0;
		// The invariant culture makes "2.5" parse the same way in every locale.
		if (index < words.Length && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			return true;
		Console.WriteLine(words[0] + " needs a number");
		return false;
	}

	//a UI button: calls that public method on that named object
	static void Press(string name, string method) {
		GameObject target = GameObject.Find(name);
		// Only public methods are matched, and the first component on the object that has one is
		// used. The method is called with no arguments.
		MonoBehaviour behaviour = target == null ? null : target.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null);
		if (behaviour == null) {
			Console.WriteLine("no button " + name + " " + method);
			return;
		}
		try {
			behaviour.GetType().GetMethod(method).Invoke(behaviour, null);
		} catch (TargetInvocationException e) {
			Debug.Log(e.InnerException);
		}
	}

	static void Print() {
		GameObject privacyPanel = GameObject.Find("PrivacyPanel");
		if (privacyPanel != null)
			Console.WriteLine("privacy panel open");
		GameObject gameObject = GameObject.Find("GameManager");
		// Outside the game scene, only the scene name is printed.
		if (gameObject == null) {
			Console.WriteLine("scene: " + Engine.scene);
			return;
		}
		GameManager game = gameObject.GetComponent<GameManager>();
		Console.WriteLine(game.worldTitle.text + ", level " + game.levelNumber.text);
		foreach (Line line in game.linesComponents)
			Console.WriteLine("  " + line.gameObject.name + ": " + line.currentConnection + "/" + line.numberOfConnections + " " + line.GetComponent<SpriteRenderer>().color);
		Console.WriteLine("  dots: " + string.Join(", ", game.dotsComponents.Select(dot => dot.ID + " '" + dot.GetComponentInChildren<TextMesh>().text + "'")));
		StarTimer starTimer = GameObject.Find("StarsTimerManager").GetComponent<StarTimer>();
		// The fill amounts are printed with two decimals and a decimal point, whatever the locale.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  stars: 3 {0:F2}, 2 {1:F2}", starTimer.star3.fillAmount, starTimer.star2.fillAmount));
		if (GameObject.Find("BlackArea") != null)
			Console.WriteLine("  black area shown");
		if (GameObject.Find("WinDialog") != null)
			Console.WriteLine("  win dialog: " + game.winDialog.starsNumber + ", " + game.winDialog.stars.Count(star => star.activeSelf) + " stars shown");
	}
}
