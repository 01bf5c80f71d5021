using UnityEngine;

public class Quitbut : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Music starts one second after Start.
		Invoke ("PlayAmbient", 1);

	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the Android back key.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
			Debug.Log("quit done");
		}

	}

	void  PlayAmbient (){
		GetComponent<AudioSource>().Play ();
		
	}
}
