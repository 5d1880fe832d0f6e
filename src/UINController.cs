/*
 * Drives the in-level overlay UI. Each frame, Update reads the static GamePlayValues flags. The
 * first time paused, completed or failed is set, it freezes time, refreshes a score text from the
 * saved GameScore and shows the matching panel. isMessageShown latches this, so a panel is set up
 * only once. The button handlers that leave an overlay clear the flags and, in most cases, the
 * latch. Level progress and the sound setting live in PlayerPrefs, and OnNextClick loads the scene
 * named from the saved levelNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINController : MonoBehaviour {
	public Sprite[] musicImages;
	public GameObject gamePaused;
	public GameObject levelCompleted;
	public GameObject levelFailed;
	public GameObject gamePlay;

	public Text scoreText;
	public Text pausedScoreText;
	public Text failedScoreText;
	public Text completedScoreText;

	private int scoreValue;
	private int unLockedLevels;
	private int levelNo;
	/// <summary>
	/// Set when an overlay is shown, so Update sets up that panel only once until a button handler
	/// clears it.
	/// </summary>
	private bool isMessageShown;
    public GameController gc;
    public GameObject gunfire;
    public GameObject soundImg;

    static int showAds = 3;
	
	/// <summary>
	/// Reads saved progress and score, and sets timeScale to 1 so the level runs unfrozen.
	/// </summary>
	void Start () {
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		levelNo = PlayerPrefs.GetInt ("levelNumber");
		scoreValue = PlayerPrefs.GetInt ("GameScore");
		scoreText.text = scoreValue.ToString ();
		Time.timeScale = 1;

	}
	void Update(){


        // Keeps the sound icon in step with the saved MusicValue: the icon is hidden at 1 and
        // shown at 0, and any other value leaves it as it is.
        if (PlayerPrefs.GetInt("MusicValue") == 1)
        {
            soundImg.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("MusicValue") == 0)
        {
            soundImg.gameObject.SetActive(true);
        }

        // The branches are checked in order, so if several flags are set at once, paused wins over
        // completed and completed over failed.
        if (GamePlayValues.isGamePaused && !isMessageShown) {
				isMessageShown = true;
				Time.timeScale = 0;
				scoreValue = PlayerPrefs.GetInt ("GameScore");
				pausedScoreText.text = scoreValue.ToString ();
			    gamePlay.SetActive(false);
			    gamePaused.SetActive(true);
				
		} else if (GamePlayValues.islevelCompleted && !isMessageShown) {
                AdNetwork.showChartboost();

                isMessageShown = true;
				Time.timeScale = 0;
				scoreValue = PlayerPrefs.GetInt ("GameScore");
				// Example: at level 3 with 3 unlocked, levelNumber becomes 4 and unlockedLevels
				// rises to 4; replaying level 1 with 5 unlocked writes levelNumber 2 and leaves
				// unlockedLevels at 5.
				PlayerPrefs.SetInt ("levelNumber", levelNo + 1);
				if ((levelNo + 1) > unLockedLevels) {
					PlayerPrefs.SetInt ("unlockedLevels", (levelNo + 1));
				} 
				completedScoreText.text = scoreValue.ToString ();
				levelCompleted.SetActive(true);

		} else if (GamePlayValues.isLevelFailed && !isMessageShown) {
                AdNetwork.showChartboost();
                isMessageShown = true;
				Time.timeScale = 0;
				scoreValue = PlayerPrefs.GetInt ("GameScore");
				failedScoreText.text = scoreValue.ToString ();
				levelFailed.SetActive(true);
		}
	}
    /// <summary>
    /// Toggles MusicValue between 1 and 0 and the icon with it; a missing key reads as 0, so the
    /// first click stores 1.
    /// </summary>
    public void OnSoundClick()
    {
        if (PlayerPrefs.GetInt("MusicValue") == 1)
        {
            Debug.Log("ON");
            soundImg.gameObject.SetActive(false);
            PlayerPrefs.SetInt("MusicValue", 0);
        }
        else if (PlayerPrefs.GetInt("MusicValue") == 0)
        {
            Debug.Log("OFF");
            soundImg.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MusicValue", 1);
        }
    }
	/// <summary>
	/// The flags and enemy counters are static and outlive the scene load, so they are cleared
	/// before leaving.
	/// </summary>
	public void OnMenuClick(){
		isMessageShown = false;
		GamePlayValues.isGamePaused = false;
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isLevelFailed = false;
		gamePaused.SetActive(false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);
		Time.timeScale = 1;
        GameController.CurrEnemyNumber = 0;
        GameController.PrevEnemyNumber = 0;
        Application.LoadLevel("UIMainMenu");
	}
	public void OnRestartClick(){
        GameController.CurrEnemyNumber = 0;
        GameController.PrevEnemyNumber = 0;
        GamePlayValues.isGamePaused = false;
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isLevelFailed = false;
		isMessageShown = false;
		Time.timeScale = 1;
		gamePaused.SetActive(false);
		levelFailed.gameObject.SetActive (false);
		levelCompleted.SetActive (false);
		gamePlay.SetActive (true);
		Application.LoadLevel(Application.loadedLevel);
	}
	/// <summary>
	/// Hides the pause panel and unfreezes without loading a scene, so the level continues where it
	/// stopped.
	/// </summary>
	public void OnResumeClick(){
	
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isLevelFailed = false;
		isMessageShown = false;
		Time.timeScale = 1;
		GamePlayValues.isGamePaused = false;
		gamePaused.SetActive (false);
		gamePlay.SetActive (true);
	}
	/// <summary>
	/// Each control handler keeps one control-mode flag true and disables the selected mode's
	/// button; scene objects named Buttons, Steering and Accelerometer must exist.
	/// </summary>
	public void OnButtonControlClick(){
		GamePlayValues.isButtonsConrtol = true;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = false;
		
		GameObject.Find ("Buttons").GetComponent<Button>().interactable = false;
		GameObject.Find ("Steering").GetComponent<Button>().interactable = true;
		GameObject.Find ("Accelerometer").GetComponent<Button>().interactable = true;
	}
	public void OnSteeringControlClick(){
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = true;
		GamePlayValues.isAccelerometerConrtol = false;
	
		GameObject.Find ("Buttons").GetComponent<Button>().interactable = true;
		GameObject.Find ("Steering").GetComponent<Button>().interactable = false;
		GameObject.Find ("Accelerometer").GetComponent<Button>().interactable = true;
	}
	public void OnAccelerometerControlClick(){
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = true;
		
		GameObject.Find ("Buttons").GetComponent<Button>().interactable = true;
		GameObject.Find ("Steering").GetComponent<Button>().interactable = true;	
		GameObject.Find ("Accelerometer").GetComponent<Button>().interactable = false;
	}
	public void OnMusicOnClick(){
		GamePlayValues.isMusicOn = !GamePlayValues.isMusicOn;
		// musicImages[0] shows when music is on and [1] when it is off, so the array needs at
		// least two sprites.
		GameObject.Find ("On").GetComponent<Button>().image.overrideSprite = GamePlayValues.isMusicOn ? musicImages[0] : musicImages[1];

	}
	public void OnMoreGamesClick(){
		Application.OpenURL ("market://search?q=pub:Sample Studio");
	}
	public void OnNextClick(){
        
		GameController.CurrEnemyNumber = 0;
		GameController.PrevEnemyNumber = 0;
		GamePlayValues.totalEnemies = -1;
		Debug.Log ("");
		isMessageShown = false;
		GamePlayValues.isGamePaused = false;
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isLevelFailed = false;
		Time.timeScale = 1;
		Debug.Log ("next = timescale 1");
		gamePaused.SetActive(false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);
		gamePlay.SetActive (true);
		// The scene name is Level followed by the saved levelNumber, e.g. Level4 after completing
		// level 3.
		levelNo = PlayerPrefs.GetInt ("levelNumber");
		Debug.Log (levelNo + " ===== ");
		Application.LoadLevel("Level" + levelNo);
	}
	/// <summary>
	/// Update does the freezing and panel switch on its next frame after this flag is set.
	/// </summary>
	public void OnPauseClick(){
        HZInterstitialAd.show("");
		GamePlayValues.isGamePaused = true;
	}
	public void OnCameraClick(){
	}
	/// <summary>
	/// Unlike OnRestartClick, this leaves timeScale to Start, which sets it back to 1 after the
	/// reload.
	/// </summary>
	public void OnRespawnClick(){

        GameController.CurrEnemyNumber = 0;
        GameController.PrevEnemyNumber = 0;
        // The overlay flags are static: cleared, so the reloaded scene starts in play.
        GamePlayValues.isGamePaused = false;
		GamePlayValues.islevelCompleted = false;
		GamePlayValues.isLevelFailed = false;
        Application.LoadLevel(Application.loadedLevel);
	}
}
