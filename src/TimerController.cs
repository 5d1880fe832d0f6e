using UnityEngine;
using UnityEngine.UI;
public class TimerController : MonoBehaviour {
	public Text EnemyRemainingText;
	public Text timerText;
	public float secondsRemaining;
	public float minuites;
	// Use this for initialization
	void Start () {
		// First call after 1 second, then once every second.
		InvokeRepeating("secondsTimeRemaining",1f,1f);
	}
	// Update is called once per frame
	void Update () {
		// Borrow a minute when the seconds reach zero, so 2 : 0 becomes 1 : 59.
		if(secondsRemaining ==0 && minuites != 0)
		{
			minuites --;
			secondsRemaining=59;
		}
		// Exact comparisons only match if the inspector values are whole numbers.
		if(minuites == 0 && secondsRemaining == 0)
		{
			Debug.Log ("time end");
			GamePlayValues.isLevelFailed = true;
			timerText.gameObject.SetActive(false);
			EnemyRemainingText.gameObject.SetActive (false);
			// Stops here, so a restart or respawn that clears the flag isn't undone before the reload.
			enabled = false;
		}
		timerText.text = "Time Remaining "+ minuites +" : " + secondsRemaining;
		EnemyRemainingText.text = "Enemies Remaining : " + GamePlayValues.totalEnemies;
		Debug.Log ("Enemies Remianign " + GamePlayValues.totalEnemies);
	}
	void secondsTimeRemaining()
	{
		secondsRemaining--;
	}
}
