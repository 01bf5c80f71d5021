using UnityEngine;
using UnityEngine.UI;
public class Audiovolslider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void Soundvolslider(){
		
		PlayerPrefs.SetFloat("soundvol", GetComponent<Slider>().value);
	}

	void OnEnable()
	{
		
			// Loads the saved volume whenever the panel opens. PlayerPrefs gives 0 when nothing
			// was saved yet.
			GetComponent<Slider>().value = PlayerPrefs.GetFloat("soundvol");
		

		
	}
}
