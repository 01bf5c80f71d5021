/*
 * A trigger that kills enemies it touches, reports them to its parent and deactivates arrows; on
 * enable it shows the stored charge count.
 */
using UnityEngine;

public class Powerattack : MonoBehaviour {

	public string keyname ;

	public GameObject attacknolebel ;


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){


		// Here the label is optional.
		if(attacknolebel != null){
		attacknolebel.GetComponent<UILabel>().text = "x "+PlayerPrefs.GetInt(keyname);
		}

	}


	void OnTriggerEnter (Collider trig){

		if (trig.tag == "enemy" || trig.tag == "enemyarch") {
			trig.gameObject.SendMessage ("Enemydie");

			// This needs a parent object, and every enemy hit sends the same 1000.
			transform.parent.SendMessage("KillEnemy",1000);

		}


		if (trig.tag == "arrow") {
			trig.gameObject.SetActive(false);
			
		}



	}


}
