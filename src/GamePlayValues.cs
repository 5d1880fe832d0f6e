using UnityEngine;

/// <summary>
/// Static flags shared across scenes. UILevelSelection clears the level-state flags before loading
/// a level.
/// </summary>
public class GamePlayValues : MonoBehaviour {

	public static bool isSteeringConrtol = true ;
	public static bool isButtonsConrtol;
	public static bool isAccelerometerConrtol;
	//  Background Music true is on ,false is Off
	public static bool isMusicOn=true;
	public static bool isGamePaused;
	public static bool islevelCompleted;
	public static bool isLevelFailed;
	// Enemies left in the level, written by GameController every frame.
	public static int totalEnemies;

}
