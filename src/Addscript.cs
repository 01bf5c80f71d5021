/*
 * Keeps one ad object alive across scene loads, sets up a banner and interstitial through the
 * required AdMobPlugin in Start, and decides in Showads whether to show the interstitial. The
 * decision uses a counter saved in PlayerPrefs under "playednum": Start seeds it with 2 when it is
 * absent, and Showads either advances it or resets it.
 */
using UnityEngine;
[RequireComponent(typeof(AdMobPlugin))]
public class Addscript : MonoBehaviour {
	
	const string AD_UNIT_ID = "";

	const string INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	static string outputMessage = string.Empty;
	public static bool hidden;
	public static bool closebanner;
	AdMobPlugin admob;
    public static int intershownum=3;

	public static string OutputMessage {
		set {
			outputMessage = value;
		}
	}
    
	// Use this for initialization
	public void Awake () 
	{
		Debug.Log("wake method called");
		
		DontDestroyOnLoad(this);
		// FindObjectsOfType counts this object too, so a count above one means a kept copy from an
		// earlier scene already exists, and this new one removes itself.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
		}
	}
	public void Start () 
	{
		Debug.Log("start method called");
		admob = GetComponent<AdMobPlugin>();
		admob.CreateBanner(string.Empty, AdMobPlugin.AdSize.SMART_BANNER, false, INTERSTITIAL_ID, false);
		admob.RequestAd ();
		admob.RequestInterstitial ();
		if(PlayerPrefs.HasKey("playednum"))
		{
			
		}
		else
		{
			PlayerPrefs.SetInt("playednum",2);
		}
 
    }

	public void Update(){
	}

    void OnEnable()
    {
        // subscribing methods to the Interstitial event
        
        AdMobPlugin.InterstitialLoaded += HandleInterstitialLoaded;
    }
    /// <summary>
    /// Unsubscribing here stops the static event from keeping a handler that belongs to a disabled
    /// or destroyed object.
    /// </summary>
    void OnDisable()
    {
        // unsubscribe on disable
        
        AdMobPlugin.InterstitialLoaded -= HandleInterstitialLoaded;
    }

    void HandleInterstitialLoaded(){
	}

    public void banneron(){
	}

	public void banneroff(){
		Debug.Log("banner ad closed");
	}

    public void Showads(){
        Debug.Log("Showads called");
        // With the counter at 2, the next call raises it to 3 and shows nothing. The call after
        // that matches intershownum, shows the interstitial and resets the counter to 2, so one
        // call in every two shows an ad.
        if(PlayerPrefs.GetInt("playednum") == intershownum){
            PlayerPrefs.SetInt ("playednum", 2);
            admob.ShowInterstitial();
            Debug.Log ("interstitial ad shown");
		}
		else{
            admob.RequestInterstitial();
			PlayerPrefs.SetInt("playednum", PlayerPrefs.GetInt("playednum") + 1);
			
		}
		
	}
}
