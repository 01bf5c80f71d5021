using UnityEngine;

/// <summary>
/// Sits beside LoadLevelOnTouch in the start scene and loads the game's level when told to.
/// </summary>
public class Loadman : MonoBehaviour {

	void LoadNextLevel () {
		Application.LoadLevel("bahu1");
	}
}
