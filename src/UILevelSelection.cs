/*
 * Runs the level-selection screen. On start it shows an interstitial, reads the saved
 * unlocked-level count from PlayerPrefs, and hides the Lock marker on unlocked buttons. A level
 * click moves the Selected highlight and saves the level number only if it is unlocked. Next then
 * clears the GamePlayValues flags and loads the scene named "Level" plus that number.
 */
using UnityEngine;

public class UILevelSelection : MonoBehaviour {

	public GameObject levelsSelection;
	public int totalLevels;
	public bool isLevelClicked;
	public GameObject loadingScreen;

	private int unLockedLevels;
	private int levelNo;
	private int oldLevel = -1;


	// Use this for initialization
	void Start () 
	{

		AdNetwork.showAdMobInterstitial();
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		// GetInt gives 0 for a missing key, so a first run stores 1 and level 1 starts unlocked.
		if (unLockedLevels==0) 
		{
			PlayerPrefs.SetInt("unlockedLevels",1);
		}
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");

		// Child i is level i+1, and child 0 keeps its lock state. With 3 unlocked, children 1 and
		// 2, levels 2 and 3, lose their locks.
		for (int i=1; i<unLockedLevels; i++) {
			levelsSelection.transform.GetChild(i).FindChild("Lock").gameObject.SetActive(false);
		}

	}//Start

	void Update()
	{
		Debug.Log ("oldLevel = " +oldLevel);
		Debug.Log ("levelNo = " +levelNo);
	}
	public void OnLevelClick(int levelNo)
	{
		levelsSelection.transform.GetChild(levelNo-1).FindChild("Selected").gameObject.SetActive (true);

		// levelNo is 1-based and child indices are 0-based. Clicking the same level again leaves
		// its highlight on.
		if (oldLevel == -1 || oldLevel != levelNo) 
		{
			if(oldLevel >-1)
			{
				levelsSelection.transform.GetChild(oldLevel-1).FindChild("Selected").gameObject.SetActive (false);
			}
			oldLevel = levelNo;
		} 
	

		// A locked level is still highlighted but saves nothing and does not set isLevelClicked.
		if (levelNo <= unLockedLevels) 
		{

			isLevelClicked = true;
			PlayerPrefs.SetInt("levelNumber",levelNo);


		}
	}
	public void OnNextClick()
	{
		if (isLevelClicked == true) 
		{
			GamePlayValues.isGamePaused = false;
			GamePlayValues.islevelCompleted = false;
			GamePlayValues.isLevelFailed = false;
			isLevelClicked = false;
			loadingScreen.SetActive(true);
			// The level is read back from PlayerPrefs, so a saved 2 loads scene Level2.
			levelNo = PlayerPrefs.GetInt  ("levelNumber");
			Application.LoadLevel("Level"+levelNo);
			
			Debug.Log ("levelNo = " +levelNo);

		}
	}
	public void OnBackClick()
	{
		Application.LoadLevel("UIMainMenu");
	}
	public void OnImageClicked(int iconNo)
	{
		if (iconNo == 1)
			Application.OpenURL("market://details?id=com.example.studio.game1");
		if (iconNo == 2)
			Application.OpenURL("market://details?id=com.example.studio.game2");
		if (iconNo == 3)
			Application.OpenURL("market://details?id=com.example.studio.game3");
		if (iconNo == 4)
			Application.OpenURL("market://details?id=com.example.studio.game4");
		if (iconNo == 5)
			Application.OpenURL("market://details?id=com.example.studio.game5");
	}
}
