/*
 * Two enums: four swipe directions plus None, and nine touch regions.
 */
using UnityEngine;

public enum SwipeDirection {
	Up,
	Down,
	Right,	
	Left,
	None
}
public enum TouchPosition {
    Top,
    Middle,
    Bottom,
    TopLeft,
    TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight
}
