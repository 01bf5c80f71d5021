using UnityEngine;
using UnityEngine.UI;
public class CarColorchange : MonoBehaviour {

	// Use this for initialization
	public Texture[] cartextures;
	void Start () {

		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnEnable(){
		
		// Picks a random texture on every enable, so a reused vehicle gets a new colour.
		GetComponent<Renderer>().material.SetTexture("_MainTex", cartextures[Mathf.RoundToInt(Random.Range(0f, cartextures.Length - 1f))]);
		
		
	}
}
