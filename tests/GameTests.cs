/*
 * Drives the game end to end through Program.Start and Program.Command, so each test runs the
 * game's scripts on typed commands. The constructor first clears saved preferences and the static
 * flags and counters of GamePlayValues and GameController. It then points standard output at
 * screen and standard error at log before starting, so the menu's first output is captured. Play
 * returns only the screen text written by its own commands, and assertions read the loaded level,
 * active objects, PlayerPrefs and both streams.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new game through the start, with the commands that a player types.
/// </summary>
public class GameTests
{
	/// <summary>
	/// screen collects standard output, where show, OpenURL and the ad calls print. log collects
	/// standard error, where Debug.Log and script exceptions go.
	/// </summary>
	readonly StringWriter screen = new(), log = new();

	public GameTests()
	{
		// This also deletes PlayerPrefs.txt, so values saved by an earlier test or run don't carry
		// over.
		PlayerPrefs.DeleteAll();
		GamePlayValues.isSteeringConrtol = GamePlayValues.isMusicOn = true;
		GamePlayValues.isButtonsConrtol = GamePlayValues.isAccelerometerConrtol = false;
		GamePlayValues.isGamePaused = GamePlayValues.islevelCompleted = GamePlayValues.isLevelFailed = false;
		GamePlayValues.totalEnemies = GameController.CurrEnemyNumber = GameController.PrevEnemyNumber = GameController.TotalEnemies = 0;
		Console.SetOut(screen);
		Console.SetError(log);
		Program.Start();
	}

	// Runs the commands and returns what the screen showed meanwhile.
	string Play(params string[] commands)
	{
		// Commands only append to screen, so the text past this offset is theirs alone.
		int from = screen.ToString().Length;
		foreach (var command in commands)
			Program.Command(command);
		return screen.ToString().Substring(from);
	}

	string[] Show() => Play("show").Split('\n');

	/// <summary>
	/// Opens the level selection, picks the level and presses Next. The level must already be
	/// unlocked for this to leave the selection screen.
	/// </summary>
	void EnterLevel(int number) => Play("click MainMenu OnPlayClick", "click LevelSelection OnLevelClick " + number, "click LevelSelection OnNextClick");

	static string Loaded => Engine.levels[Application.loadedLevel].name;

	static bool Active(string name) => GameObject.Find(name) != null;

	[Fact]
	public void MainMenuTogglesSoundAsksBeforeExitAndQuits()
	{
		// The menu's first frame, run by the constructor, loads the ad network and shows a Heyzap
		// ad.
		Assert.Contains("Ad network loaded", screen.ToString());
		Assert.Contains("Ad: Heyzap interstitial", screen.ToString());
		Play("click MainMenu OnSoundClick");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicValue"));
		Assert.False(Active("SoundImg"));
		Play("click MainMenu OnSoundClick");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicValue"));
		Assert.True(Active("SoundImg"));
		// Escape and the exit button must both swap the game panel for the exit panel, and No must
		// swap back.
		foreach (var exit in new[] { "key Escape", "click MainMenu OnExitClick" })
		{
			Play(exit);
			Assert.True(Active("ExitPanel") && !Active("GamePanel"));
			Play("click MainMenu OnNoClick");
			Assert.True(Active("GamePanel") && !Active("ExitPanel"));
		}
		Assert.Contains("Open URL market://search?q=pub:", Play("click MainMenu OnMoreGamesClick"));
		// Main restarts the menu and the Yes click then quits, so the loop ends before show is
		// read and no Level line is printed.
		Console.SetIn(new StringReader("click MainMenu OnYesClick\nshow\n"));
		Program.Main();
		Assert.DoesNotContain("Level UIMainMenu", screen.ToString());
	}

	[Fact]
	public void MenuEnemySwitchesBetweenShootingAndAimingEveryFiveSeconds()
	{
		var enemy = GameObject.Find("MenuEnemy");
		// Wait 4 runs 200 frames. By about 5.5 s the enemy aims with the muzzle hidden and stays
		// so for the 200 frames up to 9.5 s. By 10.5 s it shoots again.
		Play("wait 4");
		Assert.Equal("Sniper_Shooting_Stand 1", enemy.animation.playing);
		Assert.True(Active("Muzzle"));
		Play("wait 1.5");
		for (int frame = 0; frame < 200; frame++)
		{
			Play("wait 0.02");
			Assert.Equal("Sniper_Aiming_Stand", enemy.animation.playing);
			Assert.False(Active("Muzzle"));
		}
		Play("wait 1");
		Assert.Equal("Sniper_Shooting_Stand 1", enemy.animation.playing);
		Assert.True(Active("Muzzle"));
	}

	[Fact]
	public void LevelSelectionLoadsOnlyAnUnlockedLevel()
	{
		// Entering the selection shows an AdMob ad and leaves one level unlocked.
		Assert.Contains("Ad: AdMob interstitial", Play("click MainMenu OnPlayClick"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Contains("Levels/Level2/Lock", Show());
		// With level 2 locked, selecting it and pressing Next keeps the selection screen, though
		// the marker moves.
		Play("click LevelSelection OnNextClick", "click LevelSelection OnLevelClick 2", "click LevelSelection OnNextClick");
		Assert.Equal("UILevelSelection", Loaded);
		Assert.Contains("Levels/Level2/Selected", Show());
		Play("click LevelSelection OnLevelClick 1");
		Assert.Contains("Levels/Level1/Selected", Show());
		Assert.DoesNotContain("Levels/Level2/Selected", Show());
		Assert.Equal(1, PlayerPrefs.GetInt("levelNumber"));
		Assert.Contains("Open URL market://details?id=com.example.studio.game3", Play("click LevelSelection OnImageClicked 3"));
		GamePlayValues.isLevelFailed = true;
		Play("click LevelSelection OnNextClick");
		Assert.Equal("Level1", Loaded);
		Assert.False(GamePlayValues.isLevelFailed);
		Play("click UI OnMenuClick", "click MainMenu OnPlayClick", "click LevelSelection OnBackClick");
		Assert.Equal("UIMainMenu", Loaded);
	}

	[Fact]
	public void LevelCountsDownAndFailsWhenTimeRunsOut()
	{
		PlayerPrefs.SetInt("GameScore", 7);
		EnterLevel(1);
		Play("wait 2.1");
		var shown = Show();
		Assert.Contains("GamePlay/Score \"7\"", shown);
		Assert.Contains("GamePlay/TimeRemaining \"Time Remaining 0 : 57\"", shown);
		Assert.Contains("GamePlay/EnemiesRemaining \"Enemies Remaining : 1\"", shown);
		// Level 1's timer is one minute, so 58 more seconds (2900 frames) run it out. Failing
		// shows a Chartboost ad.
		Assert.Contains("Ad: Chartboost interstitial", Play("wait 58"));
		shown = Show();
		Assert.True(GamePlayValues.isLevelFailed);
		Assert.Contains("LevelFailed/Score \"7\"", shown);
		Assert.DoesNotContain(shown, line => line.Contains("Remaining"));
		// With timeScale 0 the engine's time stops, so later frames run no FixedUpdate and no
		// WaitForSeconds ends.
		Assert.Equal(0, Time.timeScale);
		// Respawning restarts the timer: one second later it reads 0 : 59.
		Play("click UI OnRespawnClick", "wait 1");
		Assert.False(GamePlayValues.isLevelFailed || Active("LevelFailed"));
		Assert.Contains("GamePlay/TimeRemaining \"Time Remaining 0 : 59\"", Show());
	}

	[Fact]
	public void BulletKnocksAnEnemyDownAndItRisesWhenItsFlagClears()
	{
		PlayerPrefs.SetInt("unlockedLevels", 2);
		EnterLevel(2);
		var mover = GameObject.Find("Enemy1").GetComponent<hoMove>();
		// The mover is off 8.9 s after entering and back on by 9.1 s.
		Play("wait 8.9");
		Assert.False(mover.enabled);
		Play("wait 0.2");
		Assert.True(mover.enabled);
		Play("shoot Enemy1");
		Assert.Equal(1, GameController.CurrEnemyNumber);
		Play("wait 2");
		// Two seconds after the hit the enemy lies at 90 degrees. The Rise Up log follows only
		// five seconds later.
		Assert.Contains("Enemy1 angle 90", Show());
		Assert.DoesNotContain("Rise Up ", log.ToString());
		Play("wait 5");
		Assert.Contains("Rise Up ", log.ToString());
		Assert.Contains("Enemy1", Show());
		// A head shot on an enemy already down is logged but counts no second kill.
		Play("shoot Head1");
		Assert.Contains(" Head Shot ====== Bullet", log.ToString());
		Assert.Equal(1, GameController.CurrEnemyNumber);
	}

	[Fact]
	public void EnemyHandleFallsOnAHitAndEasesBackUpright()
	{
		EnterLevel(1);
		// The hit tilts the handle. One second later its line carries no angle, so it is back
		// within half a degree of upright.
		Play("wait 1", "shoot Target");
		Assert.Contains(Show(), line => line.StartsWith("EnemyHandle angle "));
		Play("wait 1");
		Assert.Contains("EnemyHandle", Show());
		Assert.Contains("Rise Up ", log.ToString());
	}

	[Fact]
	public void LastKillCompletesTheLevelAndUnlocksTheNext()
	{
		EnterLevel(1);
		// The 0.1 s wait gives GameController's Update five frames to see the kill.
		Play("shoot Enemy1", "wait 0.1");
		var shown = Show();
		Assert.True(GamePlayValues.islevelCompleted);
		Assert.Contains("GamePlay/EnemiesRemaining \"Enemies Remaining : 0\"", shown);
		Assert.Contains("LevelCompleted/Score \"1\"", shown);
		// Winning level 1 records the next level and unlocks it.
		Assert.Equal(2, PlayerPrefs.GetInt("levelNumber"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels"));
		// Shooting the dead enemy again adds neither a kill nor a point.
		Play("shoot Enemy1", "wait 0.1");
		Assert.Equal(1, GameController.CurrEnemyNumber);
		Assert.Equal(1, PlayerPrefs.GetInt("GameScore"));
		Play("click UI OnNextClick");
		Assert.Equal("Level2", Loaded);
		Assert.Equal(0, GameController.CurrEnemyNumber + GameController.PrevEnemyNumber);
		Play("click UI OnMenuClick", "click MainMenu OnPlayClick");
		Assert.DoesNotContain("Levels/Level2/Lock", Show());
	}

	[Fact]
	public void ReplayingAnEarlierLevelNeverLowersTheUnlockedLevels()
	{
		PlayerPrefs.SetInt("unlockedLevels", 3);
		EnterLevel(1);
		Play("shoot Enemy1", "wait 0.1");
		// The next level is still recorded, but the unlocked count stays at 3.
		Assert.Equal(2, PlayerPrefs.GetInt("levelNumber"));
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevels"));
	}

	[Fact]
	public void PauseStopsTheTimerAndTheOverlayButtonsResumeReloadOrLeave()
	{
		PlayerPrefs.SetInt("unlockedLevels", 2);
		EnterLevel(2);
		var timer = GameObject.Find("Timer").GetComponent<TimerController>();
		Assert.Contains("Ad: Heyzap interstitial", Play("wait 1", "click UI OnPauseClick", "wait 0.1"));
		Assert.Contains("GamePaused/Score \"0\"", Show());
		float seconds = timer.secondsRemaining;
		Play("wait 3");
		Assert.Equal(seconds, timer.secondsRemaining);
		Play("click UI OnResumeClick", "wait 2");
		Assert.False(Active("GamePaused"));
		Assert.True(timer.secondsRemaining < seconds);
		// A kill, then pause and respawn: the level reloads with new objects, a zero kill count
		// and time running again.
		Play("shoot Enemy1", "click UI OnPauseClick", "wait 0.1", "click UI OnRespawnClick", "wait 0.1");
		Assert.Equal("Level2", Loaded);
		Assert.Equal(0, GameController.CurrEnemyNumber);
		Assert.False(GamePlayValues.isGamePaused || Active("GamePaused"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotSame(timer, GameObject.Find("Timer").GetComponent<TimerController>());
		Play("click UI OnPauseClick", "wait 0.1", "click UI OnRestartClick", "wait 0.1");
		Assert.Equal("Level2", Loaded);
		Assert.False(GamePlayValues.isGamePaused || Active("GamePaused"));
		Play("click UI OnPauseClick", "wait 0.1", "click UI OnMenuClick");
		Assert.Equal("UIMainMenu", Loaded);
		Assert.False(GamePlayValues.isGamePaused);
	}

	[Fact]
	public void InGameSettingsSetTheControlsMusicAndSound()
	{
		EnterLevel(1);
		var controls = new[] { "Buttons", "Steering", "Accelerometer" };
		var clicks = new[] { "OnButtonControlClick", "OnSteeringControlClick", "OnAccelerometerControlClick" };
		for (int i = 0; i < 3; i++)
		{
			// Each control click leaves only its own button non-interactable and only its own flag
			// set.
			Play("click UI " + clicks[i]);
			Assert.Equal(new[] { controls[i] }, controls.Where(c => !GameObject.Find(c).GetComponent<Button>().interactable));
			Assert.Equal(new[] { i == 0, i == 1, i == 2 }, new[] { GamePlayValues.isButtonsConrtol, GamePlayValues.isSteeringConrtol, GamePlayValues.isAccelerometerConrtol });
		}
		// The music toggle swaps the On image's override sprite between the two named sprites.
		Play("click UI OnMusicOnClick");
		Assert.False(GamePlayValues.isMusicOn);
		Assert.Contains("On sprite MusicOff", Show());
		Play("click UI OnMusicOnClick");
		Assert.Contains("On sprite MusicOn", Show());
		Assert.True(Active("SoundImg"));
		Play("click UI OnSoundClick");
		Assert.Equal(1, PlayerPrefs.GetInt("MusicValue"));
		Assert.False(Active("SoundImg"));
		// Changing the saved value directly must show SoundImg again within one frame.
		PlayerPrefs.SetInt("MusicValue", 0);
		Play("wait 0.02");
		Assert.True(Active("SoundImg"));
		Assert.Contains("Open URL market://search?q=pub:", Play("click UI OnMoreGamesClick"));
	}

	[Fact]
	public void PlayerSetsTheFrameRateAndFindsItsController()
	{
		Application.targetFrameRate = 0;
		EnterLevel(1);
		var input = GameObject.Find("Player").GetComponent<FPSInputController>();
		Assert.Equal(60, Application.targetFrameRate);
		// These fields are private and read by reflection; both must be filled once the level has
		// started.
		foreach (var field in new[] { "FPSmotor", "gunHanddle" })
			Assert.NotNull(typeof(FPSInputController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(input));
	}
}
