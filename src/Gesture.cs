/*
 * Turns mouse input into a swipe state in the static currentSwipe, which getSwipe reads: holding
 * the button reports Up, and releasing resets it to None.
 */
using UnityEngine;

public class Gesture : MonoBehaviour {
	
	public enum Swipe {
		None,
		Up,
		Down,
		Left,
		Right
	}
	
	private Vector2 touchPoint;
	private Vector2 curTouchPoint;
	private static Swipe currentSwipe;
	
	void Start() {
	}
	
	void Update() {
		curTouchPoint = Input.mousePosition;
		gestureCalc();
	}
	
	void gestureCalc() {
		// touchPoint moves only on a release within 50*aspectRatio.y pixels of it.
		if (Input.GetMouseButtonUp(0) && Vector2.Distance(touchPoint, curTouchPoint) < 50*UI.aspectRatio.y) {
		    touchPoint = Input.mousePosition;
		}
	    if (Input.GetMouseButton(0)) {
	        // Screen y grows upward, so with aspectRatio.y at 1, a pointer 120 pixels above
	        // touchPoint gives -120 and counts as Up.
	        if (touchPoint.y - curTouchPoint.y < -100 * UI.aspectRatio.y) {
	        	currentSwipe = Swipe.Up;
	        }
	    } else {
	    	currentSwipe = Swipe.None;
    	}
	}
	
	public static Swipe getSwipe() {
		return currentSwipe;
	}
}
