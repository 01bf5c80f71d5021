using UnityEngine;

public class Pauseresume : MonoBehaviour {
	public GameObject pmenu;
	public GameObject gameui;
	public GameObject mplayer;
	public GameObject resumetimer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Pauseg()
	{
		mplayer.GetComponent<AudioSource>().enabled=false;
		mplayer.SendMessage("EnginesoundOff");
		pmenu.SetActive(true);
		// With timeScale 0, Playercntl ignores swipes, but tilt steering stays active because it
		// does not check timeScale.
		Time.timeScale=0f;
		gameui.SetActive(false);
	}
	public void Resumeg()
	{
		gameui.SetActive(true);
		pmenu.SetActive(false);
		mplayer.GetComponent<AudioSource>().enabled=true;
		mplayer.GetComponent<AudioSource>().Play();
		mplayer.SendMessage("EnginesoundOn");
		Time.timeScale=1f;
	}
	/// <summary>
	/// Called for both pausing and resuming the app, so the pause menu also appears on return.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
         Pauseg();
    }

    void OnApplicationFocus(bool focusStatus) {
    }
	/// <summary>
	/// Resumes without restoring the UI, and hides the resume timer that the scene sets.
	/// </summary>
	public void Resumenow()
	{
		mplayer.GetComponent<AudioSource>().enabled=true;
		mplayer.GetComponent<AudioSource>().Play();
		Time.timeScale=1f;
		resumetimer.SetActive(false);
	}
}
