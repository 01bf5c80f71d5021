/*
 * Drives the rider. While the static death flag is false, it moves forward, steers by tilt,
 * attacks on horizontal swipes and adds to the score. It also receives the messages a child
 * trigger script sends up, and applies the hits, pickups and deaths they report. Static fields
 * outlive a scene reload, so PlayAgain and SavemePlay set playag or saveme before reloading, and
 * Start reads them to either roll the intro camera into a fresh run or resume at once with score
 * and coins kept. Persistent counts and settings live in PlayerPrefs, seeded in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Playercntl : MonoBehaviour 
{
	/// <summary>
	/// Static, so the run's coins and score survive the reload done by SavemePlay; LetsPlay zeroes
	/// them only for a fresh run.
	/// </summary>
	public static int coin=0;
	public static int score=0;
	public float speed;
	public float movespeed;
	public float moveboundary;
	public GameObject bahubaali;
	public GameObject horse;
	public GameObject horseneck;
	/// <summary>
	/// Starts true, so nothing moves or scores until LetsPlay clears it; Ondie and BridgeMiss set
	/// it again, and the child trigger script ignores every trigger while it is true.
	/// </summary>
	public static bool death=true;
	public GameObject pbar;
	public Slider pbars;
	private UISlider pbarsl;
	/// <summary>
	/// Health is shown on pbars with 1 as full; FixedUpdate clamps it to 0..1 after heals push it
	/// higher.
	/// </summary>
	private float phealth=1f;
	public GameObject coinui;
	public GameObject scoreui;
	private UILabel coinuil;
	private UILabel scoreuil;
	public Text scoreuitext;
	public GameObject dustpart;
	public GameObject bahubaalidie;
	public AudioClip bladesound;
	public AudioClip hitsound;
	public AudioClip diesound;
	public AudioClip enemydiesound;
	public AudioClip coinsound;
	public AudioClip power1sound;
	public AudioClip power2sound;
	public AudioClip itemsound;
	public AudioClip horsesound;
	public AudioClip enemyattack;
	public AudioClip santaho;
	public AudioSource enginesoundsource;
	
	public GameObject weapon;
	public GameObject power1;
	public GameObject power2;
	public GameObject menuui;
	public GameObject gameui;
	public GameObject goverui;
	/// <summary>
	/// Set by PlayAgain before the reload, so the next Start plays the camera roll before the run
	/// begins.
	/// </summary>
	public static bool playag;
	public GameObject rollcamobj;
	public GameObject rollcam;
	public GameObject mcam;
	public GameObject shield;
	public GameObject coinshortui;
	public GameObject savemebut;
	public GameObject savemetimer;
	public GameObject nextbut;
	
	/// <summary>
	/// Set by SavemePlay before the reload; Start then calls LetsPlay straight away, which keeps
	/// score and coins and clears this flag.
	/// </summary>
	public static bool saveme=false;
	
	
	
	/// <summary>
	/// True from a swipe attack until PlayIdle runs; while it is set, arrows and enemy weapons
	/// touching the player do no damage.
	/// </summary>
	public static bool playerattacking;
	public GameObject colneck;
	public GameObject colbody;
	public GameObject dirtbike;
	public GameObject vincent;
	public GameObject bikeragdoll;
	
	Vector2 startPos;
	Vector2 cpos;
	Vector2 direction;
	/// <summary>
	/// Set when a touch moves and cleared when a swipe is handled, so a tap without movement never
	/// attacks.
	/// </summary>
	bool canmove;
	bool canroll;
	/// <summary>
	/// Set while the tilt is inside the dead zone; FixedUpdate then eases the bike's lean back to
	/// the player's rotation.
	/// </summary>
	bool notmoving;
	float randomvalue;
	GameObject adman;
	// Use this for initialization
	void Start () 
	{
		// The screen stays awake while playing.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		bahubaali.GetComponent<Animation>()["bahubaaliidle1"].speed=3;
		bahubaali.GetComponent<Animation>().Play("bahubaaliidle1");
		pbars.value=phealth;
		scoreuitext.text=""+score;
		coinuil=coinui.GetComponent<UILabel>();
		Rotatetire.runbike=false;
		adman=GameObject.Find("Admobman");
		// The roll camera then backs away each fixed step until FixedUpdate sees it past z = -9
		// and calls LetsPlay.
		if(playag)
		{
			Rollcamcon();
			playag=false;
		}
		if(saveme)
		{
			LetsPlay();
		}
		// Each default is written only when its key is absent, so values changed in earlier
		// sessions are kept.
		if(!PlayerPrefs.HasKey("hiscore"))
		{PlayerPrefs.SetInt("hiscore",score);}
		if(!PlayerPrefs.HasKey("totalcoin"))
		{PlayerPrefs.SetInt("totalcoin",coin);}
		if(!PlayerPrefs.HasKey("totallifesaver"))
		{PlayerPrefs.SetInt("totallifesaver",5);}
		if(!PlayerPrefs.HasKey("shieldtime"))
		{PlayerPrefs.SetInt("shieldtime",10);}
		if(!PlayerPrefs.HasKey("healvalue"))
		{PlayerPrefs.SetInt("healvalue",10);}
		if(!PlayerPrefs.HasKey("armourkey"))
		{PlayerPrefs.SetInt("armourkey",10);}
		if(!PlayerPrefs.HasKey("power1"))
		{PlayerPrefs.SetInt("power1",20);}
		if(!PlayerPrefs.HasKey("power2"))
		{PlayerPrefs.SetInt("power2",10);}
		if(!PlayerPrefs.HasKey("soundvol"))	
		{PlayerPrefs.SetFloat("soundvol",1);
		}
		if(!PlayerPrefs.HasKey("remove_ads"))	
		{PlayerPrefs.SetInt("remove_ads",0);}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(death==false)
		{
		transform.Translate(Vector3.forward*speed*Time.deltaTime);
		
		
		// Swipes are read only at normal time scale, so touches while paused do not attack.
		if(Time.timeScale==1f)
		{
			for (int i = 0; i < Input.touchCount; i ++) 
			{
			
					if(Input.GetTouch(i).phase == TouchPhase.Began)
				{
					startPos=Input.GetTouch(i).position;		//gets the position on the screen when touched
					Debug.Log("touch start");
				}
				if(Input.GetTouch(i).phase == TouchPhase.Moved)		// For finding the dierection of dragging
				{
					cpos=Input.GetTouch(i).position;
					direction = cpos - startPos;
					canmove=true;
					Debug.Log("touch moved");
				}
				// A swipe counts when it is longer than 10 pixels and mostly horizontal: a drag of
				// (40, 15) calls Sra, (-40, 15) calls Sla, and (5, 40) does nothing.
				if(Input.GetTouch(i).phase == TouchPhase.Ended&&canmove&&direction.magnitude>10f)
				{
					Debug.Log("touch ended");
					canmove=false;
					if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
					{
					if (cpos.x> startPos.x) 
					{
						Sra();
					} 
					else if (cpos.x < startPos.x) 
					{
					
						Sla();
					}
					}
				}
			}
		}
		// Tilt steers outside a dead zone of 0.1 either way, independently of any touches.
		if(Input.acceleration.x>0.1f)			/// Tilt movement
		{
			Moveright();
			notmoving=false;
		}else if(Input.acceleration.x<-0.1f)
		{
			Moveleft();
			notmoving=false;
		}
		else
		{
			notmoving=true;
		}
		}
	}
	void FixedUpdate()
	{
		if(death==false)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so with a 0.02 s step each
			// call adds 2 points.
			score+=Mathf.RoundToInt(Time.deltaTime*100f);
			scoreuitext.text=""+score;
		}
		if(canroll)
		{
			
			rollcamobj.transform.Translate(Vector3.back*Time.deltaTime*5f);
			rollcamobj.transform.Translate(Vector3.up*Time.deltaTime*0.5f);
			if(rollcamobj.transform.position.z<-9f)
			{
				canroll=false;
				LetsPlay();
			}
		}
		// The high score is written as soon as the running score passes it, so it is stored even
		// when the run ends through BridgeMiss.
		if(PlayerPrefs.GetInt("hiscore")<score)
		{
			PlayerPrefs.SetInt("hiscore",score);
		}
		phealth=Mathf.Clamp01(phealth);
		// Read every fixed step, so a volume change in the settings takes effect at once.
		AudioListener.volume=PlayerPrefs.GetFloat("soundvol");
		if(notmoving)
		{
			dirtbike.transform.rotation=Quaternion.Lerp(dirtbike.transform.rotation,transform.rotation,Time.deltaTime*3.3f);
		}
	}
	void PlayIdle()
	{
		playerattacking=false;
		if(death==false)
		{
		weapon.GetComponent<BoxCollider>().enabled=false;
		}
	}
	void PowerDeactive()
	{
		power1.GetComponent<ParticleEmitter>().emit=false;
		power2.GetComponent<ParticleEmitter>().emit=false;
		power1.SetActive(false);
		power2.SetActive(false);
	}
	void Moveright()
	{
		if(transform.position.x<moveboundary)
		{
			transform.Translate(Vector3.right*movespeed*Time.deltaTime);
		}
		// Euler z lies in 0..360, so this band allows leaning only while within 10 degrees of
		// upright; each call tilts 0.2 degrees.
		if(dirtbike.transform.eulerAngles.z>350f||dirtbike.transform.eulerAngles.z<10f)
		{
		dirtbike.transform.Rotate(Vector3.forward*-0.2f);
		}
		
	}
	void Moveleft()
	{
		if(transform.position.x>moveboundary*-1f)
		{
			transform.Translate(Vector3.left*movespeed*Time.deltaTime);
		}
		
		if(dirtbike.transform.eulerAngles.z>350f||dirtbike.transform.eulerAngles.z<10f)
		{
		dirtbike.transform.Rotate(Vector3.forward*0.2f);
		}
	}
	void Crouch()
	{
		horseneck.GetComponent<Animation>().Play("neck rotate");
		horse.GetComponent<Animation>().PlayQueued("horse_galloping");
		colneck.GetComponent<Animation>().Play("nechcolanim");
	}
	void Jump()
	{
		if(horse.GetComponent<Animation>().IsPlaying("horse_jump"))
		{
			
		}
		else
		{
			horse.GetComponent<Animation>().Play("horse_jump");
			horse.GetComponent<Animation>().PlayQueued("horse_galloping");
			colbody.GetComponent<Animation>().Play("bodycolanim");
		}
	}
	void Sra()
	{
		
		playerattacking=true;
		// The int overload returns 1 or 2, so about half the swipes give the kick with a wheelie
		// and half the punch.
		randomvalue= Random.Range(1, 3);
		if(randomvalue>1.5f)
		{
		vincent.GetComponent<Animation>().Play("right _kick");
		dirtbike.GetComponent<Animation>().CrossFade("bike _wheele");						// animating the bike and player
		}else
		{
			vincent.GetComponent<Animation>().Play("head_down");						// animating only player
			vincent.GetComponent<Animation>().CrossFade("right _punch");
		}
		vincent.GetComponent<Animation>().PlayQueued("bike _idle1");
		// While the crouch clip plays, the weapon is not armed and PlayIdle is not scheduled.
		if(bahubaali.GetComponent<Animation>().IsPlaying("bahubaalicrouch"))
		{
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(bladesound);
			// The weapon collider sits 2 units to the right and stays enabled until PlayIdle,
			// which runs after three times the length of the left kick clip.
			weapon.GetComponent<BoxCollider>().enabled=true;
			weapon.transform.localPosition=new Vector3(2f,0f,0f);
			Invoke("PlayIdle",vincent.GetComponent<Animation>()["left _kick"].length*3);
		} 
	}
	/// <summary>
	/// Mirror of Sra: the left clips play and the weapon goes 2 units to the left.
	/// </summary>
	void Sla()
	{
		playerattacking=true;
		randomvalue= Random.Range(1, 3);
		if(randomvalue>1.5f)
		{
		vincent.GetComponent<Animation>().Play("left _kick");
		dirtbike.GetComponent<Animation>().CrossFade("bike _wheele");						// animating the bike and player
		}else
		{
			vincent.GetComponent<Animation>().Play("head_down");						// animating only player
			vincent.GetComponent<Animation>().CrossFade("left _punch");
		}
		vincent.GetComponent<Animation>().PlayQueued("bike _idle1");
		if(bahubaali.GetComponent<Animation>().IsPlaying("bahubaalicrouch"))
		{
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(bladesound);
			weapon.GetComponent<BoxCollider>().enabled=true;
			weapon.transform.localPosition=new Vector3(-2f,0f,0f);
			Invoke("PlayIdle",vincent.GetComponent<Animation>()["left _kick"].length*3);
		}
	}
	public void Powera1()
	{
		if(death==false)
		{
			// Each use spends one stored charge; with none left nothing happens. Appypower1 shows
			// the same effect without spending a charge or checking death.
			if(PlayerPrefs.GetInt("power1")>0)
			{
			PlayerPrefs.SetInt("power1",PlayerPrefs.GetInt("power1")-1);
			GetComponent<AudioSource>().PlayOneShot(power1sound);
			power1.SetActive(true);
			power1.GetComponent<ParticleEmitter>().emit=true;
			// PowerDeactive turns off both power effects after one second.
			Invoke("PowerDeactive",1f);
			}
		}
	}
	void Appypower1()
	{
		GetComponent<AudioSource>().PlayOneShot(power1sound);
		power1.SetActive(true);
		power1.GetComponent<ParticleEmitter>().emit=true;
		Invoke("PowerDeactive",1f);
	}
	public void Powera2()
	{
		if(death==false)
		{
			if(PlayerPrefs.GetInt("power2")>0)
			{
			PlayerPrefs.SetInt("power2",PlayerPrefs.GetInt("power2")-1);
			GetComponent<AudioSource>().PlayOneShot(power2sound);
			power2.SetActive(true);
			power2.GetComponent<ParticleEmitter>().emit=true;
			Invoke("PowerDeactive",1f);
			}
		}
	}
	
	void Appypower2()
	{
		GetComponent<AudioSource>().PlayOneShot(power2sound);
		power2.SetActive(true);
		power2.GetComponent<ParticleEmitter>().emit=true;
		Invoke("PowerDeactive",1f);
	}
	public void Restartg()
	{
		Application.LoadLevel("bahu1");
		
	}
	/////////////////////////////// EVENTS FUNCTION BELOW /////////////////
	////////////////////
	
	public void Hitbyenemy(bool isleft)
	{
		if(isleft)
		{vincent.GetComponent<Animation>().Play("left _hit");
		}
		else
		{vincent.GetComponent<Animation>().Play("right _hit");
		}
		vincent.GetComponent<Animation>().PlayQueued("bike _idle1");
		GetComponent<AudioSource>().PlayOneShot(hitsound);
		// Damage is 1.31 less 0.005 per armour point: with the default armourkey of 10 a hit costs
		// 1.26, more than the full health of 1, so Ondie follows.
		phealth-=1.31f-(PlayerPrefs.GetInt("armourkey")*0.005f);					
		Debug.Log("health="+phealth+ "armourkeyvalue ="+PlayerPrefs.GetInt("armourkey"));
		pbars.value=phealth;
		if(phealth<=0&&death==false)
		{
			Ondie();
		}
	}
	/// <summary>
	/// Swaps the bike for its ragdoll, makes the body kinematic and stops the engine, then calls
	/// Gaover after 3 seconds for the game over screen.
	/// </summary>
	void Ondie()
	{
		
		phealth=0f;
		pbars.value=phealth;
		death=true;
		horse.GetComponent<Animation>().Play("horse_death");
		dirtbike.SetActive(false);
		bikeragdoll.SetActive(true);
		bahubaali.SetActive(false);
		weapon.SetActive(false);
		GetComponent<AudioSource>().clip=diesound;
		GetComponent<AudioSource>().PlayOneShot(diesound);
		GetComponent<AudioSource>().loop=false;
		GetComponent<Rigidbody>().isKinematic=true;
		
		dustpart.SetActive(false);
		enginesoundsource.Stop();
		Invoke("Gaover",3);
	}
	void OnCollect()
	{
		coin++;
		if(coinuil!=null){coinuil.text=""+coin;}
		GetComponent<AudioSource>().PlayOneShot(coinsound);
		// Both the run's coin counter and the lifetime total in PlayerPrefs go up.
		PlayerPrefs.SetInt("totalcoin",PlayerPrefs.GetInt("totalcoin")+1);
	}
	void OnHeal(float health)
	{
		phealth+=health;
		pbars.value=phealth;
		
	}
	void OnArmour(float health)
	{
		GetComponent<AudioSource>().PlayOneShot(itemsound);
		phealth+=health;
		pbars.value=phealth;
		
	}
	void OnShield()
	{
		shield.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(itemsound);
		// The shield lasts the number of seconds stored under shieldtime, 10 by default.
		Invoke("Shieldoff",PlayerPrefs.GetInt("shieldtime"));
	}
	void Shieldoff()
	{
		shield.SetActive(false);
	}
	void OnFlyUP()
	{
		GetComponent<Animation>().Play("player go up");
		rollcamobj.transform.parent=transform;
	}
	void OnLifesaver()
	{
		GetComponent<AudioSource>().PlayOneShot(itemsound);
		PlayerPrefs.SetInt("totallifesaver",PlayerPrefs.GetInt("totallifesaver")+1);
	}
	/// <summary>
	/// Unlike Ondie, this drops the player under gravity and reloads the scene after 3 seconds with
	/// no game over screen; the Enemylookat child is detached so it stays behind while the player
	/// falls.
	/// </summary>
	void BridgeMiss()
	{
		death=true;
		transform.FindChild("Enemylookat").parent=null;
		GetComponent<Rigidbody>().useGravity=true;
		GetComponent<Rigidbody>().velocity=Vector3.down*10;
		Invoke("Restartg",3f);
	}
	void KillEnemy(int point)
	{
		score+=point;
		GetComponent<AudioSource>().PlayOneShot(enemydiesound);
	}
	void OnGift(int point)
	{
		score+=point;
		GetComponent<AudioSource>().PlayOneShot(santaho);
	}
	/////////////////
	///----------UI FUNCTIONS/////////
	public void LetsPlay()
	{
		rollcam.SetActive(false);
		mcam.SetActive(true);
		
		transform.position=Vector3.zero;
		bahubaali.SetActive(true);
		bahubaali.GetComponent<Animation>().Play("bahubaaliidle1");
		horse.GetComponent<Animation>().Play("horse_galloping");
		death=false;
		// A fresh run resets the static spawn rates in Levelman along with score and coins, which
		// would otherwise carry over from the last run; a save-me resume keeps them and only hides
		// the menu.
		if(!saveme)
		{
			Levelman.enemyrate=0;
			Levelman.enemybikerate=8;
			score=0;
			coin=0;
		}else{menuui.SetActive(false);}
		speed=25;
		Rotatetire.runbike=true;
		enginesoundsource.Play();
		gameui.SetActive(true);
		saveme=false;
	}
	public void Gaover()
	{
		// Sends Showads to the object that Start found by name.
		adman.SendMessage("Showads");
		gameui.SetActive(false);
		goverui.SetActive(true);
		GetComponent<AudioSource>().enabled=false;
	}
	public void Rollcamcon()
	{
		menuui.SetActive(false);
		canroll=true;
	}
	public void PlayAgain()
	{
		playag=true;
		Application.LoadLevel("bahu1");
	}
	public void SavemePlay()
	{
		// Spends one stored lifesaver and reloads to resume; with none left, the save-me button
		// and timer give way to the shortage notice and the next button.
		if(PlayerPrefs.GetInt("totallifesaver")>0)
		{	PlayerPrefs.SetInt("totallifesaver",PlayerPrefs.GetInt("totallifesaver")-1);
		saveme=true;
		Application.LoadLevel("bahu1");
		}else{coinshortui.SetActive(true);savemebut.SetActive(false);savemetimer.SetActive(false);nextbut.SetActive(true);}
	}
	void Enemyattack()
	{
		GetComponent<AudioSource>().PlayOneShot(enemyattack);
	}
	public void EnginesoundOn()
	{
		enginesoundsource.enabled=true;
		enginesoundsource.Play();
	}
	public void EnginesoundOff()
	{
		enginesoundsource.enabled=false;
		enginesoundsource.Stop();
	}
	
}
