using UnityEngine;

public class Gofront : MonoBehaviour {

	Transform playermain;
	// Use this for initialization
	void Start () {
		playermain = GameObject.Find("Playermain").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves forward at 7 units/s only while less than 50 units ahead of Playermain in z.
		if(transform.position.z-playermain.position.z<50f){
			
			transform.Translate(Vector3.forward*7f*Time.deltaTime);
			
		}
		
		
		
	}
}
