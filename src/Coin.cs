/*
 * Seeds the saved "totalcoin" count with zero when it is absent and shows it as "coin=" text on
 * every physics step.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey("totalcoin")) {
			
		} else {
			PlayerPrefs.SetInt("totalcoin", 0);
		}

		
	}
	void FixedUpdate(){
		this.GetComponent<TextMesh>().text = "coin=" + PlayerPrefs.GetInt("totalcoin");
	}
}
