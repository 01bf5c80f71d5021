/*
 * Switches the menu and in-game panels by toggling their active state from button handlers, and
 * sends the Escape key to the handler for whichever panel is showing. Start looks up the
 * "Admobman" object and schedules background music for two seconds later. Pausing freezes time,
 * mutes the player's audio and engine sound by message, and asks the ad object to run Showads;
 * resuming reverses these. The gover flag, set when the store or top panel is opened from game
 * over, makes Homeb reload the "bahu1" scene instead of switching panels.
 */
using UnityEngine;

public class Gui_Man : MonoBehaviour {

	//Some normal bools
	bool gover;
    
	GameObject adman;
	
	//Store some Gameobjects	
	public GameObject homeui;
	public GameObject goverui;
	public GameObject gameui;
	public GameObject pauseui;
    public GameObject storeui;
	public GameObject scrolllist;
	public GameObject coinshort;
	public GameObject savemeui;
	public GameObject savemetimer;
    public GameObject nextbut;
    public GameObject purchaseui;
    public GameObject topui;
    public GameObject optionui;
    public GameObject helpui;
    public GameObject quitui;
    public GameObject mplayer;
	// Use this for initialization
	void Start () {

        Invoke("PlayBGM", 2f);
        adman = GameObject.Find("Admobman");
        
	}
	
	// Update is called once per frame
	void Update () {
	
		// The checks run in order and only the first active panel is handled, so an active home
		// panel takes precedence and opens the quit prompt.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(homeui.activeInHierarchy){
				Showquitui();
			}
            else if (optionui.activeInHierarchy || topui.activeInHierarchy)
            {
                Homeb();
            }
            else if(helpui.activeInHierarchy){
                Optionb();
            }
			else if(quitui.activeInHierarchy){
				QuitNobut();
			}else
				if(gameui.activeInHierarchy){
				Pauseg();
			}
			
		}
		
	}
	
	
	public void Homeb(){
		// Once gover is set there is no in-place route back to home, and reloading the scene
		// rebuilds the whole menu state.
		if (gover) {
			
			Application.LoadLevel("bahu1");
			
		}else{
			goverui.SetActive(false);
            optionui.SetActive(false);
            topui.SetActive(false);
            homeui.SetActive(true);
            homeui.GetComponent<AudioSource>().Play();
            
		}
		

		
	}
	public void Storeb(){
        Exitcoinshort();
		homeui.SetActive(false);
        purchaseui.SetActive(false);
        storeui.SetActive(true);
		
	}
	public void Storebgover(){
        Exitcoinshort();
        gover = true ;
		goverui.SetActive(false);
		storeui.SetActive(true);
		
	}
	public void Exitcoinshort(){
		coinshort.SetActive(false);
		scrolllist.SetActive (true);
	}
	public void Gameoverui(){
		    goverui.SetActive (true);
			savemeui.SetActive (false);

	}
	public void Disabletimer(){
		savemetimer.SetActive(false);
        nextbut.SetActive (true);

    }
    public void Getmoreb()
    {
        
           purchaseui.SetActive(true);
        storeui.SetActive(false); 
    }
    public void Topb()
    {
        topui.SetActive(true);
        homeui.SetActive(false);
        goverui.SetActive(false);
    }
    public void Topbgover()
    {
        gover = true;
        topui.SetActive(true);
        goverui.SetActive(false);


    }

    public void Optionb()
    {
        optionui.SetActive(true);
        homeui.SetActive(false);
        helpui.SetActive(false);

    }
    public void Helpb()
    {
        optionui.SetActive(false);
        helpui.SetActive(true);
    }

    public void StopBGM(){
        GetComponent<AudioSource>().Stop();
    }

    public void PlayBGM(){
       // Music starts only if the home panel is active when the two-second delay ends.
       if(homeui.activeInHierarchy)
        GetComponent<AudioSource>().Play();
    }

    public void Showquitui()
    {
        homeui.SetActive(false);
        
        quitui.SetActive(true);
    }
    public void QuitYesbut()
    {
        Debug.Log("quit done");
        Application.Quit();

        
    }
    public void QuitNobut()
    {
        quitui.SetActive(false);
        homeui.SetActive (true);
    }
    public void Pauseg(){
        mplayer.GetComponent<AudioSource>().enabled=false;
        mplayer.SendMessage("EnginesoundOff");
        pauseui.SetActive(true);
        // A time scale of 0 halts FixedUpdate and scaled time, so Invoke delays and physics-driven
        // movement stop until Resumeg sets it back to 1.
        Time.timeScale = 0f;
        gameui.SetActive(false);
		// Each pause counts toward the ad counter in Showads, which shows an interstitial on every
		// second call.
		adman.SendMessage("Showads");
    }
    public void Resumeg(){
        gameui.SetActive(true);
        pauseui.SetActive(false);
        mplayer.GetComponent<AudioSource>().enabled = true;
		mplayer.GetComponent<AudioSource> ().Play ();
        mplayer.SendMessage("EnginesoundOn");
        Time.timeScale = 1f;
    }

    public void Ratemy()
    {
        Debug.Log("Rate");
        Application.OpenURL("market://details?id=com.TALRAVEL.zce");
    }
    public void Privacypolicy()
    {
        Debug.Log("read privacy policy");
        Application.OpenURL("https://privacy.example/privacypolicy");
    }
}
