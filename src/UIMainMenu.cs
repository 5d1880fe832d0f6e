/*
 * Drives the main menu. Awake loads the ad network and sets Time.timeScale back to 1, clearing any
 * pause carried over from an earlier scene. The sound button flips the saved MusicValue between 1
 * and 0, showing soundImg when it becomes 0. Escape or Exit shows an interstitial and swaps the
 * game panel for the exit panel, where No swaps back and Yes quits.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour
{

	public GameObject exitPanel;
	public GameObject gamePanel;
	public GameObject soundImg;
	
	public bool isSoundOn;
	
	void Awake()
	{
		AdNetwork.loadAdNetwork();
		Time.timeScale = 1;
	}
	
	void Start ()
	{
		HZInterstitialAd.show(string.Empty);
		// A missing key reads as 0, so only stored values other than 0 and 1 are reset to 1.
		if(PlayerPrefs.GetInt("MusicValue")!=1 && PlayerPrefs.GetInt("MusicValue")!=0)
		{
			Debug.Log("i am goo");
			PlayerPrefs.SetInt("MusicValue",1);
		}
	}
	
	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape))
		{
			HZInterstitialAd.show(string.Empty);
			gamePanel.SetActive(false);
			exitPanel.SetActive(true);
		}
	}
	
	public void OnSoundClick()
	{

		if(PlayerPrefs.GetInt("MusicValue")==1)
		{
			Debug.Log("ON");
			PlayerPrefs.SetInt("MusicValue",0);
			soundImg.gameObject.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("MusicValue")==0)
		{
			Debug.Log("OFF");
			PlayerPrefs.SetInt("MusicValue",1);
			soundImg.gameObject.SetActive(false);
		}
		
	}
	
	public void OnPlayClick()
	{
		Application.LoadLevel ("UILevelSelection");

	}
	
	public void OnMoreGamesClick()
	{
		Application.OpenURL ("market://search?q=pub:Example Studio");
	}
	
	public void OnRemoveAdsClick()
	{
	}
	
	public void OnExitClick()
	{
		HZInterstitialAd.show(string.Empty);
		gamePanel.SetActive (false);
		exitPanel.SetActive (true);
	}
	
	public void OnNoClick()
	{
		exitPanel.SetActive (false);
		gamePanel.SetActive (true);
	}
	public void OnYesClick()
	{
		Application.Quit ();
	}
}
