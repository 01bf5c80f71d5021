/*
 * Routes trigger contacts on the player's collider to the parent by SendMessage, picking the
 * message from the other collider's tag, and ignores every contact while Playercntl.death is true.
 * Pickups are deactivated as they are taken, enemies are told to die and award points, and arrows
 * or enemy weapons hurt the player only when no swipe attack is under way.
 */
using UnityEngine;
using System.Collections.Generic;

public class Playerman : MonoBehaviour 
{
	public Transform horsecollpos;
	bool isleft;
	
	static Dictionary<string,int> hc;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	void FixedUpdate()
	{
	}
	void OnTriggerEnter(Collider trig)
	{
		if(Playercntl.death==false)
		{
			
			switch(trig.tag)
		{
		case "obstacle1":
			// The obstacle stops being a trigger so it blocks the player, then the parent's Ondie
			// ends the run.
			trig.GetComponent<BoxCollider>().isTrigger=false;
			transform.parent.SendMessage("Ondie");
			break;
		case "obstacle2":
			trig.GetComponent<BoxCollider>().isTrigger=false;
				transform.parent.SendMessage("Ondie");
			break;
		case "enemyarch":
			// Enemies tagged enemyarch give 1000 points; those tagged enemy give 100.
			trig.gameObject.SendMessage("Enemydie");
			transform.parent.SendMessage("KillEnemy",1000);
			break;
		case "enemy":
			trig.gameObject.SendMessage("Enemydie");
			transform.parent.SendMessage("KillEnemy",100);
			break;
		case "arrow":
			trig.gameObject.SetActive(false);
			// isleft is true when the player is right of the projectile, so the hit is shown
			// coming from the left.
			if(transform.position.x>trig.transform.position.x)
			{isleft=true;}else{isleft=false;}
			if(Playercntl.playerattacking)
			{/**nothing**/}else{
			transform.parent.SendMessage("Hitbyenemy",isleft);}
			break;
		case "enemyweapon":
			// Disabling the weapon's collider stops one swing from registering again.
			trig.GetComponent<BoxCollider>().enabled=false;
			if(transform.position.x>trig.transform.position.x)
			{isleft=true;}else{isleft=false;}
			if(Playercntl.playerattacking)
			{/**nothing**/}else{
			transform.parent.SendMessage("Hitbyenemy",isleft);}
			break;
			case "collectable":
			trig.gameObject.SetActive(false);
			transform.parent.SendMessage("OnCollect");
			break;
			case "gift":
			trig.gameObject.SetActive(false);
			transform.parent.SendMessage("OnGift",2000);
			break;
		case "armour":
			trig.gameObject.SetActive(false);
			// With the default healvalue of 10, an armour pickup restores 0.1 health.
			transform.parent.SendMessage("OnArmour",PlayerPrefs.GetInt("healvalue")*0.01f);
			break;
		case "shield":
			trig.gameObject.SetActive(false);
			transform.parent.SendMessage("OnShield");
			break;
		case "flyup":
			trig.gameObject.SetActive(false);
			transform.parent.SendMessage("OnFlyUP");
			break;
			case "lifesaver":
			trig.gameObject.SetActive(false);
			transform.parent.SendMessage("OnLifesaver");
			break;
		case "water":
			// The ground beside a bridge: the player falls off.
			transform.parent.SendMessage("BridgeMiss");
			break;
		}
			
		}
	}	
}
