// The example host: does the Unity host's part for the game's scripts. It builds each scene the
// code loads out of the project's own components (art and sound are blank placeholders), starts
// "_main", runs frames and takes a user's taps as typed commands, one a line:
//   <object name>  taps that object's button     escape   releases the Escape key
//   wait N         runs N frames                  drag X1 Y1 X2 Y2   drags across the screen (pixels)
using System;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Starts the game at "_main" and prints the screen, then reads one command a line until input
	/// ends or the game calls Application.Quit, echoing each trimmed command with "&gt; " and
	/// printing the screen again after it.
	/// </summary>
	public static void Main()
	{
		Start("_main");
		Print();
		string line;
		// quitCalled is tested before ReadLine, so a Quit raised by the last command ends the loop
		// without waiting for another line.
		while (!Application.quitCalled && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "") continue;
			Console.WriteLine("> " + line.Trim());
			Run(line.Trim());
			Print();
		}
	}

	/// <summary>A new run: registers the scenes in build order, loads one and runs its first frame.</summary>
	public static void Start(string scene)
	{
		// Reset first clears the objects, prefs, input and quit flag of an earlier run; AddScene
		// order is the build order, so LoadLevel(int) and loadedLevel see "_main" as 0,
		// "SelectLevel" as 1, "Level 1" as 2 and "Level 2" as 3.
		Engine.Reset();
		Engine.AddScene("_main", Map);
		Engine.AddScene("SelectLevel", SelectLevel);
		Engine.AddScene("Level 1", Level);
		Engine.AddScene("Level 2", Level);
		Engine.Load(scene);
		// This frame runs Start, then Update and OnGUI, on the new scene's active components, so
		// the first Print already shows what Start set up.
		Engine.Frame();
	}

	/// <summary>Runs one command, then one more frame so a newly loaded scene has started.</summary>
	public static void Run(string command)
	{
		string[] word = command.Split(' ');
		if (word[0] == "wait")
		{
			// Runs exactly N frames, none when N is 0 or less, and returns before the two closing
			// frames that the other commands get.
			for (int i = int.Parse(word[1]); i > 0; i--) Engine.Frame();
			return;
		}
		if (word[0] == "escape")
			Input.keyReleased = KeyCode.Escape;
		else if (word[0] == "drag")
		{
			// A drag spans three frames: for "drag 100 200 300 200" the first sees the button go
			// down at (100,200), the next sees it held at (300,200), the third sees it up;
			// mousePosition is never cleared, so it stays at (300,200).
			Input.mouseDown = true;
			Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]));
			Engine.Frame();
			Input.mouseHeld = true;
			Input.mousePosition = new Vector3(float.Parse(word[3]), float.Parse(word[4]));
		}
		else
		{
			// Any other command is an object name taken whole, so "door 1" works; Find matches
			// only active objects, so a hidden button counts as not on the screen.
			GameObject button = GameObject.Find(command);
			if (!button || !button.GetComponent<tk2dButton>())
			{
				Console.WriteLine("no button '" + command + "' on the screen");
				return;
			}
			// The button's own Update reads tapped in the next frame and sends its message to its
			// target.
			Input.tapped = button;
		}
		// A level load asked for in the first frame happens at its end, and the second frame then
		// starts the new scene.
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>The loaded scene and each active object with a text, a button or a sprite.</summary>
	public static void Print()
	{
		// Every object has a Transform, so this walks all objects active in the hierarchy, in the
		// order they were made.
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			GameObject go = t.gameObject;
			string shown = "";
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (text) shown += " \"" + text.text + "\"";
			if (go.GetComponent<tk2dButton>()) shown += " [button]";
			if (sprite && sprite.sprite) shown += " <" + sprite.sprite.name + ">";
			if (go.GetComponent<BoxCollider>()) shown += " at " + t.position.x + "," + t.position.y;
			if (shown != "") Console.WriteLine("  " + go.name + shown);
		}
	}

	/// <summary>
	/// Builds one object: text adds a tk2dTextMesh, and message adds a tk2dButton that sends it to
	/// target, or to the object itself when target is null; activity is set only after the
	/// components are added.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = null, string sprite = null, string text = null,
		GameObject target = null, string message = null, bool active = true, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent ? parent.transform : null;
		go.transform.position = new Vector3(x, y);
		if (tag != null) go.tag = tag;
		if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		if (text != null) go.AddComponent<tk2dTextMesh>().text = text;
		if (message != null)
		{
			tk2dButton button = go.AddComponent<tk2dButton>();
			button.targetObject = target ? target : go;
			button.messageName = message;
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>A grid cell's collider, deep enough for brickControl's rays cast from z = -3.</summary>
	public static GameObject Cell(string name, string tag, float x, float y)
	{
		GameObject go = Make(name, tag: tag, sprite: tag, x: x, y: y);
		// The box is one unit square in x and y and spans z from -5 to 5 around the cell, so z =
		// -3 lies within its depth.
		go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 10);
		return go;
	}

	static GameObject MainCamera(float x, float y)
	{
		GameObject cam = Make("Main Camera", tag: "MainCamera", x: x, y: y);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AudioControl>().click = new AudioClip("click", 0.2f);
		return cam;
	}

	static void Shared()
	{
		Make("xa").AddComponent<xa>();
		GameObject music = Make("music");
		music.AddComponent<AudioSource>();
		music.AddComponent<sceneManager>().songs = new[] { new AudioClip("song1", 20), new AudioClip("song2", 20) };
	}

	/// <summary>
	/// The button sends "sound_switch" to the camera; the on icon starts shown and the off icon
	/// hidden, and as children neither is seen while the button is inactive.
	/// </summary>
	static GameObject Sound(GameObject cam, bool active, out GameObject on, out GameObject off)
	{
		GameObject button = Make("btnSound", target: cam, message: "sound_switch", active: active);
		on = Make("soundOn", button, sprite: "sound_on");
		off = Make("soundOff", button, sprite: "sound_off", active: false);
		startSoundState state = Make("soundState").AddComponent<startSoundState>();
		state.sound_on = on;
		state.sound_off = off;
		return button;
	}

	/// <summary>
	/// Each arrow child sends "is_dpad_" plus its direction to the camera; the parent's active flag
	/// shows or hides all four.
	/// </summary>
	static GameObject Dpad(GameObject cam, bool active)
	{
		GameObject dpad = Make("dpad", active: active);
		foreach (string way in new[] { "left", "right", "up", "down" })
			Make("dpad_" + way, dpad, sprite: "arrow", target: cam, message: "is_dpad_" + way);
		return dpad;
	}

	static GameObject Anchored(string name, GameObject target = null, string message = null, bool active = true)
	{
		GameObject go = Make(name, sprite: name, target: target, message: message, active: active);
		go.AddComponent<tk2dCameraAnchor>();
		return go;
	}

	/// <summary>
	/// The map scene: three doors at x = 2, 4 and 6 for levels 1 to 3, each with a caption holding
	/// a level number, stars and a lock.
	/// </summary>
	public static void Map()
	{
		GameObject cam = MainCamera(0, 0);
		GameObject player = Make("Player", tag: "Player", sprite: "player");
		player.AddComponent<Animation>().AddClip(new AnimationClip("startMove", 1), "startMove");
		player.AddComponent<playAnimMainMenu>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject door = Make("door " + i, tag: "leveldoor", sprite: "door_closed", x: 2 * i);
			LevelDoorControl control = door.AddComponent<LevelDoorControl>();
			control.levelNumber = i;
			control.openedTexture = new Sprite("door_open");
			GameObject caption = Make("levelcaption", door, "levelcaption");
			Make("levelNumber", caption, text: "");
			GameObject stars = Make("3star", caption);
			for (int s = 1; s <= 3; s++)
			{
				Make("star_on_" + s, stars, sprite: "star_on");
				Make("star_off_" + s, stars, sprite: "star_off");
			}
			Make("needtext", Make("needScore", caption, sprite: "lock"), "needtext", text: "");
		}
		GameObject counter = Anchored("coinCounter", active: false);
		GameObject score = Make("scoreText", counter, text: "0");
		score.AddComponent<ShowScoreMain>();
		GameObject soundOn, soundOff;
		Sound(cam, true, out soundOn, out soundOff);
		GameObject store = Make("storeWindow", sprite: "store", active: false);
		Make("btnClose", store, sprite: "close", target: cam, message: "press_play");
		// With no target the button sends "start_selectlevel" to itself, where mainLevelControl is
		// added.
		Make("btnLevels", sprite: "levels", message: "start_selectlevel").AddComponent<mainLevelControl>();
		GameObject analytics = Make("GA", tag: "GA");
		analytics.AddComponent<writeLog>();
		analytics.AddComponent<GoogleAnalytics>();
		Shared();

		// Added after every other object, so its Awake, which AddComponent runs at once, can find
		// them but runs before the fields below are set; Start in the first frame sees them.
		cameraControlMain c = cam.AddComponent<cameraControlMain>();
		c.isDebug = false;
		c.cameraReview = true;
		c.dpad = Dpad(cam, false);
		c.btnStart = Make("btnStart", sprite: "start", target: cam, message: "button_start");
		c.spriteLogo = Make("logo", sprite: "logo");
		c.coinCounter = counter;
		c.spriteCounter = counter;
		c.scoreText = score;
		c.cart = Make("btnCart", sprite: "cart", target: cam, message: "open_cart");
		c.storeWindow = store;
		c.storeWindow_btnMenu = Make("btnStoreMenu", store, sprite: "menu");
		c.soundOn = soundOn;
		c.soundOff = soundOff;
	}

	/// <summary>
	/// Level cases are named "1", "2" and "3", so typing a number taps that case, which sends
	/// "open_level" to its own levelCase, starting locked.
	/// </summary>
	public static void SelectLevel()
	{
		Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		GameObject zones = Make("zones");
		Animation paging = zones.AddComponent<Animation>();
		foreach (string clip in new[] { "switch1-2", "switch2-3", "switch1-3" })
			paging.AddClip(new AnimationClip(clip, 0.5f), clip);
		for (int i = 1; i <= 3; i++)
		{
			Make("zone" + i, tag: "zone", sprite: "zone" + i);
			GameObject number = Make(i.ToString(), sprite: "case", message: "open_level");
			levelCase levelCase = number.AddComponent<levelCase>();
			levelCase.locked = true;
			levelCase.spriteLock = Make("lock", number, sprite: "lock");
			levelCase.textNumber = Make("number", number, text: i.ToString());
		}
		selectLevelControl control = zones.AddComponent<selectLevelControl>();
		control.leftArr = Make("arrowLeft", sprite: "arrow", target: zones, message: "go_left");
		control.rightArr = Make("arrowRight", sprite: "arrow", target: zones, message: "go_right");
		Shared();
	}

	/// <summary>
	/// One layout for both levels: camera and player at (1,1), nine wall cells along y = 0, bricks
	/// at (4,3), (6,1) and (6,2), coins at (2,1), (3,1) and (8,1).
	/// </summary>
	public static void Level()
	{
		GameObject cam = MainCamera(1, 1);
		Cell("Player", "Player", 1, 1);
		for (int x = 0; x <= 8; x++)
			Cell("wall" + x, "wall", x, 0);
		Cell("brick1", "brick", 4, 3).AddComponent<brickControl>();
		Cell("brick2", "brick", 6, 1).AddComponent<brickControl>();
		Cell("brick3", "brick", 6, 2).AddComponent<brickControl>();
		Cell("coin1", "coin", 2, 1);
		Cell("coin2", "coin", 3, 1);
		Cell("coin3", "coin", 8, 1);
		// The exit has no BoxCollider, so raycasts never hit it and Print shows no position for
		// it.
		Make("exit", sprite: "exit_closed", x: 0, y: 1).AddComponent<finishControl>().openedTexture = new Sprite("exit_open");
		Make("heading", text: "").AddComponent<setLevelName>();
		GameObject counter = Anchored("counter");
		Make("score", counter, text: "").AddComponent<showScore>();
		Shared();

		cameraControl c = cam.AddComponent<cameraControl>();
		c.isDebug = false;
		c.cameraReview = true;
		c.spriteCounter = counter;
		c.spritePause = Anchored("btnPause", cam, "press_pause");
		c.dpad = Dpad(cam, true);
		// The dialog starts hidden, hiding everything inside it; textLose and textFin are inactive
		// themselves too, so showing the dialog shows the pause text.
		c.resDialog = Make("resDialog", sprite: "dialog", active: false);
		c.textPause = Make("textPause", c.resDialog, text: "Pause");
		c.textLose = Make("textLose", c.resDialog, text: "You lose", active: false);
		c.textFin = Make("textFin", c.resDialog, text: "Level complete", active: false);
		c.oneStarSprite = Make("star1", c.resDialog, sprite: "star_on");
		c.twoStarSprite = Make("star2", c.resDialog, sprite: "star_on");
		c.threeStarSprite = Make("star3", c.resDialog, sprite: "star_on");
		Make("btnPlay", c.resDialog, sprite: "play", target: cam, message: "press_play");
		Make("btnRestart", c.resDialog, sprite: "restart", target: cam, message: "press_restart");
		Make("btnMap", c.resDialog, sprite: "map", target: cam, message: "open_selectlevel");
		c.sound_spr = Sound(cam, false, out c.soundOn, out c.soundOff);
		c.cart = Make("btnCart", sprite: "cart", target: cam, message: "open_cart", active: false);
		c.rateSprite = Anchored("btnRate", cam, "rate_me", false);
		c.storeWindow = Make("storeWindow", sprite: "store", active: false);
		Make("btnClose", c.storeWindow, sprite: "close", target: cam, message: "press_play");
	}
}
