using UnityEngine;

/// <summary>
/// Hammer enemy that swings once when the player comes near.
/// </summary>
public class Obstaclehammermon : MonoBehaviour {

	// Use this for initialization
	public static bool shrinknext=true; 
	void Start () {
	playermain=GameObject.FindWithTag("enemylookat").transform;
	// Resets the parent's rotation, so the prefab's placement rotation is discarded.
	transform.parent.eulerAngles=Vector3.zero;
	
	}
	Transform playermain;
	Vector3 enmydir;
	
	bool attack=false;
	public AudioClip monstersound;
	public GameObject weapon;
	// Update is called once per frame
	void FixedUpdate () {

	enmydir=transform.parent.position-playermain.position;
	
	if(attack==false)
	{
			// attack latches true, so the swing and sound happen only once per activation.
			if(enmydir.magnitude<4f)
		{
			attack=true;
			weapon.GetComponent<Animation>().Play("snowmanattack1");
			GetComponent<AudioSource>().PlayOneShot(monstersound);
		}
	}
	}
	/// <summary>
	/// Reset on re-enable for pooled reuse; the static flag alternates so every other enabled
	/// instance is shrunk and the others are at full size.
	/// </summary>
	void OnEnable()
	{
		attack=false;
		if(shrinknext)
		{
			transform.parent.localScale=new Vector3(0.2f, 1f,0.2f);
			shrinknext=false;
		}else{transform.parent.localScale=Vector3.one; shrinknext=true;}
		
	}
}
