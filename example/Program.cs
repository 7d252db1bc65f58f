// The start: plays the engine's part. It builds the three scenes and their prefabs, loads Title,
// runs the frames and passes on one typed command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Shows the first screen, then reads one command per line until input ends (ReadLine gives
	/// null), showing the screen again after each one; the tests call Start and Command directly
	/// instead.
	/// </summary>
	public static void Main(){
		Start();
		Show();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Command(line);
			Show();
		}
	}

	public static void Start(){
		// A CHECK_VERSION_URL environment value, when set, replaces the current URL; it is
		// assigned before Title is built, so the title scripts that start inside Engine.Load
		// already see it.
		GameManager.checkVersionURL = Environment.GetEnvironmentVariable("CHECK_VERSION_URL") ?? GameManager.checkVersionURL;
		// Engine.Load looks builders up by name, so any scene name later loaded, including one
		// requested through LoadLevel, needs an entry here or the dictionary lookup throws.
		Engine.Scenes["Title"] = TitleScene;
		Engine.Scenes["Main"] = MainScene;
		Engine.Scenes["Result"] = ResultScene;
		Engine.Load("Title");
	}

	public static void Command(string line){
		try {
			// Words are split on single spaces, so a doubled space yields an empty word: in "tap
			// 1 2" the empty word fails to parse as a number, and an empty line falls to the help
			// text. Only input errors are caught and printed (a missing word, a bad number, an
			// unknown key or object name); any other exception still ends the program.
			Run(line.Trim().Split(' '));
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine(e.Message);
		}
	}

	static void Run(string[] w){
		switch (w[0]) {
		case "tap":
			Engine.Tap(Number(w[1]), Number(w[2]));
			break;
		case "press":
			// Only the fourth word is passed, as a string; any further words are ignored.
			Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
			break;
		case "type":
			// The rest of the line is rejoined with single spaces; with no words left, the field
			// becomes empty.
			Find(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2));
			break;
		case "key":
			Engine.Key(Enum.Parse<KeyCode>(w[1]));
			break;
		case "wait":
			// The loop runs round(seconds / 0.02) - 1 frames and the Frame below adds the last
			// one: "wait 1" gives 49 + 1 = 50 frames, "wait 0.1" gives 5, and "wait 0" still runs
			// one.
			for (int i = 1; i < Math.Round(Number(w[1]) / Engine.FrameStep); i++) Engine.Frame();
			break;
		default:
			Console.WriteLine("commands: tap X Y | press OBJECT METHOD [ARG] | type OBJECT TEXT | key NAME | wait SECONDS");
			// Returning skips the frame, so a mistyped command costs no game time.
			return;
		}
		// A tap or key lasts only this frame, because Engine.Frame clears Input at its end;
		// without this frame it would never be seen.
		Engine.Frame();
	}

	/// <summary>
	/// The invariant culture keeps "0.5" a point decimal whatever the machine's locale.
	/// </summary>
	static float Number(string text){ return float.Parse(text, CultureInfo.InvariantCulture); }

	// A UI button's target: found even while inactive.
	static GameObject Find(string name){
		// Prefabs are taken out of Engine.Objects, so they never match; with duplicate names, the
		// first one created wins.
		return Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);
	}

	// What the screen shows: the scene, active objects at their screen points, and their texts.
	static void Show(){
		Console.WriteLine("== " + Engine.Scene);
		foreach (GameObject o in Engine.Active()) {
			// With the camera at (1, 10, -5) and 40 pixels per unit, an object at world (0, 0, -2)
			// prints as (200, 520), the same point that a tap there uses.
			Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
			string text = o.GetComponent<Text>()?.text ?? o.GetComponent<InputField>()?.text;
			Console.WriteLine("  " + o.name + " (" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")" + (text == null ? "" : " \"" + text + "\""));
		}
	}

	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default){
		GameObject o = new GameObject(name) { tag = tag };
		// The parent is set first so that the local position below becomes an offset from it;
		// without a parent, it is the world position.
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = position;
		return o;
	}

	static Collider Box(GameObject o, Vector3 size, bool isTrigger = true){
		// Boxes are triggers unless asked otherwise; the engine reports overlaps only where at
		// least one side is a trigger.
		Collider c = o.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = isTrigger;
		return c;
	}

	static T Text<T>(GameObject parent) where T : Component, new() {
		// The child is named after its parent plus "Text", e.g. "SpecialBoardText", which is the
		// name the type command and the tests use.
		return Make(parent.name + "Text", parent: parent).AddComponent<T>();
	}

	// What every scene has: a top-down camera and the SoundManager with its AudioSource.
	static void Common(){
		// Looking down from here, the screen centre (240, 400) is world x 1, z -5.
		Make("Camera", "MainCamera", position: new Vector3(1, 10, -5)).AddComponent<Camera>();
		GameObject sound = Make("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>();
	}

	static void TitleScene(){
		Common();
		GameObject manager = Make("GameTitleManager");
		manager.AddComponent<BundleVersionCheck>();
		manager.AddComponent<iMobileAdsManager>();
		manager.AddComponent<GooglePlayGamesSignIn>();
		manager.AddComponent<GooglePlayGamesButton>();
		manager.AddComponent<GameTitleManager>();
		Make("AppVerUpdateBoardGroup", "AppVerUpdateBoardGroup").AddComponent<AppVerUpdateBoardButton>();
		Make("GameModeMenuBoardGroup", "GameModeMenuBoardGroup");
		GameObject special = Make("SpecialBoard");
		special.AddComponent<SpecialBoardUtility>().inputField = Text<InputField>(special);
	}

	static void MainScene(){
		Common();
		// The marker becomes a prefab at once, so PlayerCtrl gets a template to copy, not a
		// visible object.
		GameObject marker = Engine.Prefab(Make("TargetCursor"));
		GameObject player = Make("Player", "Player");
		player.AddComponent<PlayerCtrl>().TarGetCursor = marker;
		player.AddComponent<InputManager>();
		player.AddComponent<PlayerMove>();
		player.AddComponent<CharaAnimation>();
		player.AddComponent<Animator>();
		// The player's box is solid, so every trigger it walks into raises OnTriggerEnter on both
		// sides.
		Box(player, new Vector3(1, 1, 1), false);
		GameObject effect = Engine.Prefab(Make("GoalPointEffect", position: new Vector3(0, 0.1f, 0)));

		GameObject gameManagerObj = Make("GameManager", "GameManager");
		GameManager gameManager = gameManagerObj.AddComponent<GameManager>();
		gameManager.MaxStage = 3;
		gameManager.PlayerLife = 3;
		gameManager.PlayerContiuneLife = 3;
		// The built player is turned into a prefab, so Main starts with no live player until
		// GameManager spawns a copy, named "Player(Clone)".
		gameManager.Player = Engine.Prefab(player);
		gameManagerObj.AddComponent<iMobileAdsManager>();

		GameObject switchStage = Make("SwitchStageCanvas", "SwitchStageCanvas");
		switchStage.AddComponent<SwitchStage>();
		switchStage.AddComponent<TextDisplay>().displayText = Text<Text>(switchStage);
		GameObject textDisplay = Make("TextDisplayCanvas", "TextDisplayCanvas");
		textDisplay.AddComponent<TextDisplay>().displayText = Text<Text>(textDisplay);
		Make("GameContiueBoardGroup", "GameContiueBoardGroup");
		Make("PauseBoard").AddComponent<PauseUtility>();

		// Every floor: ground around its start, five coins in a row to the right, a trap above
		// and the goal below, where the next floor starts.
		Instantiation stageGenerator = Make("StageGenerator", "StageGenerator").AddComponent<Instantiation>();
		// One prefab per floor, indexed by floor number minus one, as Instantiation.MakeStage
		// reads it.
		stageGenerator.Stages = new GameObject[gameManager.MaxStage];
		for (int n = 0; n < gameManager.MaxStage; n++) {
			GameObject floor = Make("Floor" + (n + 1), "Stage");
			// The ground's top is at y 0, level with the floor's origin, and it spans x -4 to 8
			// and z -7 to 5 around that origin.
			GameObject ground = Make("Ground", parent: floor, position: new Vector3(2, -0.5f, -1));
			ground.layer = LayerMask.NameToLayer("Ground");
			Box(ground, new Vector3(12, 1, 12), false);
			for (int i = 1; i <= 5; i++) {
				// The coins sit at local x 1 to 5 on the floor's start line.
				Box(Make("Coin", "Coin", floor, new Vector3(i, 0, 0)), new Vector3(0.5f, 1, 0.5f)).gameObject.AddComponent<Coin>();
			}
			Box(Make("Trap", "Trap", floor, new Vector3(0, 0, 3)), new Vector3(1, 1, 1));
			GameObject goal = Make("Goal", "Goal", floor, new Vector3(0, 0, -4));
			Box(goal, new Vector3(1, 1, 1));
			goal.AddComponent<Goal>().GoalPointEffect = effect;
			// Prefab also removes the children, so no floor part stays in the scene; floors exist
			// only as the copies that Instantiation makes.
			stageGenerator.Stages[n] = Engine.Prefab(floor);
		}
	}

	static void ResultScene(){
		Common();
		GameObject manager = Make("GameResultManager");
		GameResultManager result = manager.AddComponent<GameResultManager>();
		manager.AddComponent<iMobileAdsManager>();
		result.Player = Make("Player", position: new Vector3(-1, 0, -5));
		result.Player.AddComponent<CharaAnimation>();
		result.Player.AddComponent<Animator>();
		result.Enemy = Make("Enemy", position: new Vector3(3, 0, -5));
		result.Enemy.AddComponent<EnemyCtrl>();
		result.Enemy.AddComponent<Animator>();
		Make("SocialShare").AddComponent<SocialShare>();
	}
}
