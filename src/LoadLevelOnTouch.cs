/*
 * On start, asks components on this object to run LoadNextLevel.
 */
using UnityEngine;

public class LoadLevelOnTouch : MonoBehaviour {
	void Start () {
		// With no component defining LoadNextLevel, Unity logs an error.
		gameObject.SendMessage("LoadNextLevel");
	}
	
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
		} 
	}
}
