// The start: does the host engine's part for the game's scripts. It registers the game's levels,
// built in code in place of Unity's scene files, loads the main menu and runs one frame after each
// command typed on standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Equals the engine's 0.02 s fixed step, so at time scale 1 each frame runs one FixedUpdate;
	/// wait turns seconds into frames by this value.
	/// </summary>
	const float FrameTime = 0.02f;

	public static void Main()
	{
		Start();
		// The loop stops at the end of input or once a script sets Engine.quit through
		// Application.Quit. The flag is checked before reading, so no line is read after the
		// quitting command.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
			Command(line);
	}

	public static void Start()
	{
		// A level's place in this list is the index that Application.LoadLevel(int) and
		// loadedLevel use, so UIMainMenu is 0 and Level1 is 2.
		Engine.levels = new() { ("UIMainMenu", MainMenu), ("UILevelSelection", LevelSelection), ("Level1", () => Level(1)), ("Level2", () => Level(2)), ("Level3", () => Level(3)) };
		// Engine is static and an earlier run may have quit, so the flag is cleared before a new
		// game.
		Engine.quit = false;
		// LoadLevel only records the level. The frame below builds the menu at its end and then
		// calls Start on its scripts.
		Application.LoadLevel("UIMainMenu");
		Engine.Frame(FrameTime);
	}

	public static void Command(string line)
	{
		// An empty or blank line gives no words, falls to the default case and still runs one
		// frame.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Find sees only active objects, so an unknown or hidden name leaves target null, and
		// click or shoot then ends in the default case.
		var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		int frames = 1;
		switch (words.Length > 0 ? words[0] : "")
		{
			case "click" when target != null && words.Length == 3:
				target.SendMessage(words[2]);
				break;
			// A fourth word that isn't an integer matches neither click case and is reported as
			// unknown.
			case "click" when target != null && words.Length == 4 && int.TryParse(words[3], out int number):
				target.SendMessage(words[2], number);
				break;
			case "shoot" when target != null:
				var bullet = new GameObject("Bullet") { tag = "Bullet" };
				// Every GameObject adds itself to the engine's list. Removing the bullet keeps it
				// out of Find, show and the frame loop, so it exists only as the collision's other
				// object.
				Engine.objects.Remove(bullet);
				target.SendMessage("OnCollisionEnter", new Collision(bullet));
				break;
			case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
				Engine.keys.Add(key);
				break;
			case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				// For example, wait 1.5 gives 75 frames. Wait 0.005 rounds to 0 and a negative
				// time gives a negative count, so in both cases no frame runs.
				frames = (int)Math.Round(seconds / FrameTime);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Unknown command or object: " + line);
				break;
		}
		for (int i = 0; i < frames; i++)
			Engine.Frame(FrameTime);
		// Keys count as held only during this command's frames.
		Engine.keys.Clear();
	}

	static void Show()
	{
		Console.WriteLine("Level " + Engine.levels[Application.loadedLevel].name);
		foreach (var o in Engine.objects.FindAll(o => o.activeInHierarchy))
		{
			string line = Path(o.transform);
			if (o.GetComponent<Text>() is Text text)
				line += " \"" + text.text + "\"";
			if (o.GetComponent<Button>() is { interactable: false })
				line += " not interactable";
			if (o.GetComponent<Image>()?.overrideSprite is Sprite sprite)
				line += " sprite " + sprite.name;
			if (o.animation?.playing != null)
				line += " playing " + o.animation.playing;
			// A rotation by angle a has w = cos(a/2), so a = 2·acos|w|; for example, w = 0.7071
			// gives 90. Abs treats q and -q alike, and Min keeps rounding above 1 from making Acos
			// NaN.
			int angle = (int)Math.Round(2 * Math.Acos(Math.Min(1, Math.Abs(o.transform.rotation.w))) * 180 / Math.PI);
			if (angle != 0)
				line += " angle " + angle;
			Console.WriteLine(line);
		}
	}

	static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

	static GameObject NewObject(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	static Text Label(string name, GameObject parent) => NewObject(name, parent).AddComponent<Text>();

	static void MainMenu()
	{
		var menu = NewObject("MainMenu").AddComponent<UIMainMenu>();
		menu.gamePanel = NewObject("GamePanel");
		menu.exitPanel = NewObject("ExitPanel", active: false);
		menu.soundImg = NewObject("SoundImg");
		var animation = NewObject("MenuAnimation").AddComponent<mainmenuAnimationController>();
		animation.enemy = NewObject("MenuEnemy");
		animation.enemy.AddComponent<Animation>();
		animation.muzzle = NewObject("Muzzle", animation.enemy);
	}

	static void LevelSelection()
	{
		var selection = NewObject("LevelSelection").AddComponent<UILevelSelection>();
		selection.totalLevels = 3;
		selection.loadingScreen = NewObject("LoadingScreen", active: false);
		selection.levelsSelection = NewObject("Levels");
		for (int i = 1; i <= 3; i++)
		{
			var level = NewObject("Level" + i, selection.levelsSelection);
			// Selection markers start hidden, and levels 2 and 3 start with a Lock child.
			NewObject("Selected", level, false);
			if (i > 1)
				NewObject("Lock", level);
		}
	}

	static void Level(int number)
	{
		var ui = NewObject("UI").AddComponent<UINController>();
		ui.gamePlay = NewObject("GamePlay");
		ui.gamePaused = NewObject("GamePaused", active: false);
		ui.levelCompleted = NewObject("LevelCompleted", active: false);
		ui.levelFailed = NewObject("LevelFailed", active: false);
		ui.scoreText = Label("Score", ui.gamePlay);
		ui.pausedScoreText = Label("Score", ui.gamePaused);
		ui.completedScoreText = Label("Score", ui.levelCompleted);
		ui.failedScoreText = Label("Score", ui.levelFailed);
		ui.soundImg = NewObject("SoundImg");
		ui.musicImages = new[] { new Sprite { name = "MusicOn" }, new Sprite { name = "MusicOff" } };
		ui.gunfire = NewObject("GunFire");
		foreach (var name in new[] { "Buttons", "Steering", "Accelerometer", "On" })
			NewObject(name).AddComponent<Button>();
		// Find works here because On was just created active at the root. Its Image is where show
		// reads the music sprite.
		GameObject.Find("On").AddComponent<Image>();
		// Before the timer, so that it shows the count of this level.
		ui.gc = NewObject("GameController").AddComponent<GameController>();
		ui.gc.enemyCount = number;
		var timer = NewObject("Timer").AddComponent<TimerController>();
		timer.timerText = Label("TimeRemaining", ui.gamePlay);
		timer.EnemyRemainingText = Label("EnemiesRemaining", ui.gamePlay);
		timer.minuites = number == 1 ? 1 : 2;
		for (int i = 1; i <= number; i++)
		{
			var enemy = NewObject("Enemy" + i);
			enemy.AddComponent<hoMove>();
			enemy.AddComponent<DestroyEnemy>().gameobject = enemy;
			NewObject("Head" + i, enemy).AddComponent<HeadShot>();
		}
		NewObject("Target", NewObject("EnemyHandle")).AddComponent<DestroyEnemy1>();
		var player = NewObject("Player");
		player.AddComponent<FPSController>();
		player.AddComponent<GunHanddle>();
		player.AddComponent<FPSInputController>();
	}
}
