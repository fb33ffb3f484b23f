// The start: plays the engine's part. Builds the two scenes from the scripts, wired as the
// inspector would wire them, loads scene 0 and runs typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// The length of every simulated frame, 60 to the second; wait counts its time in these steps.
	/// </summary>
	const float frame = 1 / 60f;

	/// <summary>
	/// Assets are only named objects: the audio stub prints a clip's name when it plays and Show
	/// prints a sprite's name, so tests match on these names.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Sprite Art(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// A GameObject holding a Text; when active is false it is left out of Engine.activeObjects,
	/// and so out of Show, Find and GameObject.Find, until something activates it.
	/// </summary>
	static GameObject Label(string name, string text, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Text>().text = text;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// An empty object with the given tag, set at (x, 0, 0); like any new GameObject it joins the
	/// running scene at once.
	/// </summary>
	static GameObject Place(string name, string tag, float x)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, 0, 0);
		return go;
	}

	/// <summary>
	/// Triggers only tests circles that are enabled and awoken, so a circle made disabled touches
	/// nothing until it is turned on.
	/// </summary>
	static GameObject Circle(GameObject go, float radius, bool enabled = true)
	{
		CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.enabled = enabled;
		return go;
	}

	/// <summary>
	/// A melon template: a circle of radius 0.5, a controller with the given speed and an Animator.
	/// Engine.Prefab takes it out of the scene, so it neither updates nor shows, and only the
	/// copies made by Instantiate play.
	/// </summary>
	static GameObject Melon(string name, float speed)
	{
		GameObject go = Circle(new GameObject(name), 0.5f);
		go.AddComponent<WaterMelonController>().speed = speed;
		go.AddComponent<Animator>();
		return Engine.Prefab(go);
	}

	/// <summary>
	/// Builds scene 0; it runs inside LoadLevel, so its components get Awake and Start only on the
	/// next Engine.Frame.
	/// </summary>
	public static void Menu()
	{
		GameObject go = new GameObject("GameStartManager");
		go.AddComponent<AudioSource>();
		GameStartManager manager = go.AddComponent<GameStartManager>();
		// The three menu labels start hidden; the system-language test expects just the matching
		// one to be shown after the first frame.
		manager.uiManager = new uiStart
		{
			uiENG = Label("MenuEN", "PLAY  RANKING  INFO  SOUND", false),
			uiJP = Label("MenuJP", "スタート  ランキング  情報  サウンド", false),
			uiVI = Label("MenuVI", "CHƠI  XẾP HẠNG  THÔNG TIN  ÂM THANH", false),
			soundButton = new GameObject("Sound").AddComponent<Toggle>(),
			inforShow = Label("Info", "Melons roll by: strike them with the stick.")
		};
		manager.sound = new Sound
		{
			BackgroundMusicPlayer = new GameObject("Music").AddComponent<AudioSource>(),
			backGroundHomeMusic = Clip("homeMusic"),
			clickSound = Clip("click")
		};
		// The Logo gets an Image to hold its sprite, which Show prints by name.
		Logo logo = new GameObject("Logo").AddComponent<Logo>();
		logo.gameObject.AddComponent<Image>();
		logo.logoEN = Art("logoEN");
		logo.logoJP = Art("logoJP");
		logo.logoVI = Art("logoVI");
		new GameObject("ImobileController").AddComponent<ImobileController>();
		new GameObject("LeaderboardManager").AddComponent<LeaderboardManager>();
		new GameObject("NendBanner").AddComponent<NendAdBanner>();
	}

	/// <summary>
	/// Builds scene 1, the round, with the same timing as Menu.
	/// </summary>
	public static void GamePlay()
	{
		GameObject go = new GameObject("WaterManager");
		go.AddComponent<AudioSource>();
		WaterManager manager = go.AddComponent<WaterManager>();
		manager.ui = new UI
		{
			gameOverArea = Label("GameOver", "GAME OVER  REPLAY  HOME  MORE GAMES"),
			ENG = Label("PauseEN", "PAUSE"),
			JP = Label("PauseJP", "ポーズ"),
			VI = Label("PauseVI", "TẠM DỪNG"),
			NowScore = Label("NowScore", "").GetComponent<Text>(),
			Top1 = Label("Top1", "").GetComponent<Text>(),
			Top2 = Label("Top2", "").GetComponent<Text>(),
			Top3 = Label("Top3", "").GetComponent<Text>(),
			starParticle = Label("Stars", "* * *"),
			PopUpArea = Label("PopUp", "NEW BEST!"),
			popupScore = Label("PopUpScore", "").GetComponent<Text>()
		};
		manager.sound = new Sound
		{
			backGroundPlayMusic = Clip("playMusic"),
			gameOver = Clip("lose"),
			winner = Clip("winner"),
			clickSound = Clip("click")
		};
		manager.scoreTxt = Label("Score", "").GetComponent<Text>();
		manager.missTxt = Label("Miss", "").GetComponent<Text>();
		WaterMelon melons = new WaterMelon();
		// Every public field of WaterMelon gets its own template, with the speed read from the
		// name after its first two characters, an underscore meaning minus: go_2 gives "_2", then
		// "-2", so -2; go14 gives 14. A name that does not parse as a number throws
		// FormatException.
		foreach (FieldInfo field in typeof(WaterMelon).GetFields())
		{
			float speed = float.Parse(field.Name.Substring(2).Replace('_', '-'), CultureInfo.InvariantCulture);
			field.SetValue(melons, Melon(field.Name, speed));
		}
		manager.waterMelon = melons;
		// Side melons roll from one side to the destroyer past the other; the stick reaches the
		// two middle points.
		Place("SpawnLeft", "SpawnPointLeft", -4);
		Place("SpawnRight", "SpawnPointRight", 4);
		Place("Spawn0", "Spawn0", -1);
		Place("Spawn_0", "Spawn_0", 1);
		// The stick starts disabled, so it strikes only when hit turns it on. With a melon's 0.5
		// the reach is below 2, so from x 0 it touches melons at the middle points -1 and 1 but
		// not at the side points 4 or -4.
		Circle(Place("Stick", "bou", 0), 1.5f, false);
		// With radius 2 plus a melon's 0.5, a destroyer at 7 touches a melon once the melon's
		// centre is past 4.5, and the one at -7 once it is below -4.5.
		Circle(Place("DestroyerLeft", "destroyer", -7), 2);
		Circle(Place("DestroyerRight", "destroyer", 7), 2);
	}

	/// <summary>
	/// Clears the build list first, so Start can be called again, as tests do, and restart at the
	/// menu without doubling entries. One frame after LoadLevel(0) gives the menu's scripts Awake,
	/// Start and a first Update.
	/// </summary>
	public static void Start()
	{
		Engine.buildList.Clear();
		Engine.buildList.Add(new("GameStart", Menu));
		Engine.buildList.Add(new("GamePlay", GamePlay));
		Engine.LoadLevel(0);
		Engine.Frame(frame);
	}

	/// <summary>
	/// Commands are show, wait SECONDS, click METHOD, toggle, key KEY and hit; every other line
	/// prints a message and advances no frame.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		string argument = words.Length > 1 ? words[1] : "";
		CircleCollider2D stick = null;
		// Looked up before the command is known: the first active object whose first MonoBehaviour
		// has a public method of that name with no parameters. With no argument nothing matches.
		MonoBehaviour script = Engine.activeObjects.Select(o => o.GetComponent<MonoBehaviour>())
			.FirstOrDefault(s => s && s.GetType().GetMethod(argument, Type.EmptyTypes) != null);
		if (command == "show")
		{
			Show();
			return;
		}
		// Steps whole frames until within half a frame of the time, so wait 0.5 runs 30 frames and
		// wait 0.4 runs 24; the half-frame margin keeps float drift from adding one. A time that
		// does not parse ends in the last else.
		if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			for (float t = 0; t < seconds - frame / 2; t += frame)
				Engine.Frame(frame);
			return;
		}
		if (command == "click" && script)
			script.GetType().GetMethod(argument, Type.EmptyTypes).Invoke(script, null);
		else if (command == "toggle" && Find<Toggle>())
			Find<Toggle>().isOn = !Find<Toggle>().isOn;
		else if (command == "key" && Enum.TryParse(argument, out KeyCode key))
			Engine.PressKey(key);
		else if (command == "hit" && GameObject.FindGameObjectWithTag("bou"))
		{
			stick = GameObject.FindGameObjectWithTag("bou").GetComponent<CircleCollider2D>();
			stick.enabled = true;
		}
		else
		{
			// Also reached by a known command that cannot run: click with no such method, toggle
			// with no active Toggle, an unknown key, a bad time or hit with no stick.
			Console.WriteLine(command == "click" ? "No active script has " + argument : "Unknown here: " + line);
			return;
		}
		// The frame in which the player acts, and the next, which shows what that did: a scene
		// loaded at the end of the first has started by the end of the second.
		Engine.Frame(frame);
		// Off before the second frame, so a strike lasts one frame; because Triggers drops
		// disabled circles from its touching set, the next hit counts as a new overlap.
		if (stick)
			stick.enabled = false;
		Engine.Frame(frame);
	}

	/// <summary>
	/// The first component of type T on any active object, in scene order, or null when there is
	/// none.
	/// </summary>
	static T Find<T>() where T : Component
	{
		return Engine.activeObjects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c);
	}

	// What the screen shows: texts, the toggle, the logo and the melons.
	static void Show()
	{
		Console.WriteLine("--- screen");
		foreach (GameObject go in Engine.activeObjects)
		{
			// Empty texts are skipped, so score labels that have not been filled print nothing.
			if (go.GetComponent<Text>() && go.GetComponent<Text>().text != "")
				Console.WriteLine(go.name + " \"" + go.GetComponent<Text>().text + "\"");
			if (go.GetComponent<Toggle>())
				Console.WriteLine(go.name + ": " + (go.GetComponent<Toggle>().isOn ? "on" : "off"));
			if (go.GetComponent<Image>())
				Console.WriteLine(go.name + ": " + go.GetComponent<Image>().sprite.name);
			// Only copies appear here, since Engine.Prefab took the templates out of the scene.
			if (go.GetComponent<WaterMelonController>())
				Console.WriteLine(go.name + " at " + go.transform.position);
		}
	}

	/// <summary>
	/// Reads commands until the end of input and passes each line to Run.
	/// </summary>
	static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}
}
