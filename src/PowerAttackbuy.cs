/*
 * Sells one power-attack charge for powerprice coins. Both the coin total ("totalcoin") and the
 * charge count (keyname) live in PlayerPrefs, and the label is refreshed from the stored count on
 * enable and after each purchase.
 */
using UnityEngine;

public class PowerAttackbuy : MonoBehaviour {

	public GameObject coinshort;
	public AudioClip buysound;
	public GameObject scrolllist;

	public string keyname ;
	public GameObject attacknolebel ;
	public int powerprice ;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		attacknolebel.GetComponent<UILabel>().text = "x "+PlayerPrefs.GetInt(keyname);
	}

	public void OnBuybut(){

		// The price may equal the balance: with 100 coins and a price of 100, the purchase goes
		// through and leaves 0.
		if (PlayerPrefs.GetInt("totalcoin") >= powerprice) {
			PlayerPrefs.SetInt(keyname,PlayerPrefs.GetInt(keyname) + 1);
			attacknolebel.GetComponent<UILabel>().text = "x "+PlayerPrefs.GetInt(keyname);
			
			GetComponent<AudioSource>().PlayOneShot(buysound);

			PlayerPrefs.SetInt ("totalcoin", PlayerPrefs.GetInt ("totalcoin") - powerprice);
		} else {
			// On a shortfall nothing stored changes; the coin-short panel replaces the scroll
			// list.
			coinshort.SetActive(true);		
			scrolllist.SetActive(false);	
		}

	}

}
