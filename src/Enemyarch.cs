/*
 * Drives a bike-riding enemy that rides ahead of the player, steers sideways toward the player's
 * lane and strikes once when close. Start finds the "enemylookat" object and takes its parent as
 * the player. FixedUpdate steers and starts the attack, which Arrowshoot completes after a delay
 * by messaging the player and playing a kick or punch for the matching side. Enemydie and
 * Enemyborn flip the die and attack flags: dying swaps the bike for a launched ragdoll and hides
 * the object after a second, and being reborn restores it.
 */
using UnityEngine;

public class Enemyarch : MonoBehaviour {

	Transform playermain;
	Transform enemylookat;
	Vector3 enmydir;
	Rigidbody arrow;
	bool attack;
	bool die;
	public GameObject bodymesh;
	public GameObject lodplane;
	public GameObject hand;
    ParticleSystem ps;
    public GameObject weapon;
    public GameObject vincent;
    public GameObject dirtbike;
    public GameObject bikeragdoll;
    float enemydistx;
    float enemydistz;
	// Use this for initialization
	void Start () {
		arrow = weapon.GetComponent<Rigidbody> ();
		enemylookat = GameObject.FindWithTag ("enemylookat").transform;
		playermain = enemylookat.parent;
		ps = transform.GetComponent<ParticleSystem> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Moves forward at 7 units per second while its z is less than 50 above the player's, so
		// it keeps pace without pulling further ahead; a dead enemy stops.
		if (transform.position.z-playermain.position.z<50f && !die) {
			
			transform.Translate(Vector3.forward*7f*Time.deltaTime);
			
		}

		
		
	}

	void FixedUpdate(){
		
		enmydir = transform.position-enemylookat.position;

        enemydistx = Mathf.Abs(transform.position.x-playermain.position.x);
        enemydistz = Mathf.Abs(transform.position.z - playermain.position.z);
        if (!die && enemydistz < 40f)
        {
            Debug.Log("enemy in range");
            // Within 2 units sideways it drifts away from the player at 2 units per second, and
            // beyond 2 it closes in at 7, so it hovers near a 2-unit offset. At exactly 2 neither
            // branch runs, and both moves use the enemy's local axes.
            if (enemydistx < 2f)
            {

                if (transform.position.x > playermain.position.x)
                {
                    transform.Translate(Vector3.right * Time.deltaTime * 2f);
                }
                else
                {
                    transform.Translate(Vector3.left * Time.deltaTime * 2f);
                }
            }
            if (enemydistx > 2f)
            {
                if (transform.position.x > playermain.position.x)
                {
                    transform.Translate(Vector3.left * Time.deltaTime * 7f);
                }
                else
                {
                    transform.Translate(Vector3.right * Time.deltaTime * 7f);
                }


            }
            
        }

        // The attack flag allows one strike per life, and Enemyborn clears it. The hit lands after
        // one full "smhand1" clip length, unless the enemy dies first.
        if (!die && (enemydistz < 20f) && !attack && enemydistx<5f) {
			
            attack = true;

			
			Invoke("Arrowshoot", hand.GetComponent<Animation>()["smhand1"].length);

			
			
		}

		if (!die && enmydir.magnitude<20f && !attack) {
			
			
			
		}
		
		
	}


	void Enemydie() {

        die = true;
		CancelInvoke("Arrowshoot");
		if (enmydir.magnitude>20f) {
			
			
		}


		// Disabling the collider stops further hits on the dying enemy, and the particle emission
		// keeps running until Enemyborn sets the rate back to 0.
		GetComponent<BoxCollider>().enabled = false;
		ps.enableEmission = true;
		ps.emissionRate = 20f;

        dirtbike.SetActive(false);

        bikeragdoll.SetActive(true);
        bikeragdoll.GetComponent<Rigidbody>().velocity = new Vector3(0, 10000f, 0);

        Invoke("SelfD", 1f);

		
		
	}

	void Arrowdestroy() {
		
		
	}


	void SelfD() {
		gameObject.SetActive (false);
    }

	void Enemyborn() {
		attack = false;
        die = false;
		GetComponent<BoxCollider> ().enabled = true;
		GetComponent<ParticleSystem> ().emissionRate = 0;

        bikeragdoll.SetActive(false);
        dirtbike.SetActive(true);
        vincent.GetComponent<Animation> ().Play ("bike _idle1");
        // Puts the weapon back at its centred local position, undoing the side offset that
        // Arrowshoot applies.
        weapon.transform.localPosition = new Vector3(0f, 1f, 0f);
    }
    void Arrowshoot()
    {
        playermain.SendMessage("Enemyattack");
        
        // With int arguments the max is excluded, so randomvalue is 1 or 2, an even split between
        // kick and punch.
        float randomvalue = Random.Range(1, 3);

        // The weapon is placed 0.8 units toward the player's side and the animation side follows
        // it, so an enemy with greater x than the player strikes to its left.
        if (transform.position.x > playermain.position.x)
        {
            weapon.transform.localPosition = new Vector3(-0.8f, 1f, 0f);
            if (randomvalue > 1.5f)
            {
                vincent.GetComponent<Animation>().Play("left _kick");
            }
            else
            {
                vincent.GetComponent<Animation>().Play("left _punch");
            }
        }
        else
        {
            weapon.transform.localPosition = new Vector3(0.8f, 1f, 0f);
            if (randomvalue > 1.5f)
            {
                vincent.GetComponent<Animation>().Play("right _kick");
            }
            else
            {
                vincent.GetComponent<Animation>().Play("right _punch");
            }
        }
        weapon.SetActive(true);
        

    }
}
