using UnityEngine;

public class Ratebutton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Ratemy(){

		Debug.Log ("Rate");

		Application.OpenURL("market://details?id=com.TALRAVEL.roadclash");

	}
}
