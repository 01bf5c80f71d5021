/*
 * Drives a running enemy that, within 20 units of the "enemylookat" object, turns toward it and
 * runs at 10 units per second. Within 4 units it starts its attack animation and then creeps at 2.
 * Enemydie plays a fall, disables the collider, starts particles and hides the object after a
 * second. Enemyborn resets the flags, the run animation, the collider and the particles so the
 * object can be reused.
 */
using UnityEngine;

public class Enemyman : MonoBehaviour {

	Transform playermain;
	Vector3 enmydir;
	bool attack;
	bool die;
    public GameObject bodymesh;
    public GameObject weapon;
    ParticleSystem ps;
	// Use this for initialization
	void Start () {
		playermain = GameObject.FindWithTag ("enemylookat").transform;
        ps = transform.GetComponent<ParticleSystem>();
        // This replaces any weapon set in the Inspector with the second child, so child order
        // decides which object counts as the weapon.
        weapon = transform.GetChild(1).gameObject;
	}
	

	void FixedUpdate(){
		
		enmydir = transform.position-playermain.position;
			
			 if (!die && enmydir.magnitude < 20f) {
			
			if(!attack){
				
                // LookAt runs only before the attack starts, so once attacking the enemy keeps its
                // last heading while creeping forward.
                transform.LookAt(playermain);
                bodymesh.SetActive(true);
                if (weapon != null)
                {
                    weapon.SetActive(true);
                }

                transform.Translate(Vector3.forward * Time.deltaTime * 10f);
				
			}else{
				
                transform.Translate(Vector3.forward * Time.deltaTime * 2f);
				
			}
			
			
			if( enmydir.magnitude < 4f && !attack){
				
				attack = true;
				
				GetComponent<Animation>().Play("Attack_1");
				
				
			}

				}

		
	}


	void Enemydie(){

        die = true;

        // When it dies far from the player, the body and weapon are forced visible so the fall
        // animation can be seen.
        if (enmydir.magnitude > 20f)
        {
            bodymesh.SetActive(true);
            if (weapon != null)
            {
                weapon.SetActive(true);
            }

        }
        GetComponent<Animation>().Play ("Dead_2_Falling_Back");
		
		transform.Translate (Vector3.back * 2f);

		GetComponent<BoxCollider> ().enabled = false;
		ps.emissionRate = 20f;
        Invoke("SelfD", 1f);
		
		
	}

	void SelfD(){
		
		gameObject.SetActive (false);
		
	}
	
	void Enemyborn(){
        Debug.Log("Enemyborn");
        bodymesh.SetActive(true);
        if (weapon != null)
        {
            weapon.SetActive(false);
        }
        transform.LookAt (playermain);	

		attack = false;
        die = false;
		GetComponent<Animation> ().Play ("Run_1");

		GetComponent<BoxCollider> ().enabled = true;
		GetComponent<ParticleSystem> ().emissionRate = 0;
	}

}
