using UnityEngine;

/// <summary>
/// Counts a level's kills: each kill adds a point to GameScore, the enemies remaining go to
/// GamePlayValues.totalEnemies, and the last kill completes the level.
/// </summary>
public class GameController : MonoBehaviour {

	// Static, so DestroyEnemy and UINController reach them without a reference.
	public static int CurrEnemyNumber;
	public static int PrevEnemyNumber;
	public static int TotalEnemies;
	// The number of enemies in this level.
	public int enemyCount;

	void Start () {
		TotalEnemies = enemyCount;
	}

	void Update () {
		// DestroyEnemy raises CurrEnemyNumber above PrevEnemyNumber on a kill.
		if (CurrEnemyNumber > PrevEnemyNumber) {
			PlayerPrefs.SetInt ("GameScore", PlayerPrefs.GetInt ("GameScore") + 1);
			PrevEnemyNumber = CurrEnemyNumber;
		}
		GamePlayValues.totalEnemies = TotalEnemies - CurrEnemyNumber;
		if (CurrEnemyNumber == TotalEnemies) {
			GamePlayValues.islevelCompleted = true;
		}
	}
}
