/*
 * Exercises the menus by sending button messages to the UI, Pauser and Rate objects and by
 * pressing Escape, then checks which named panels Game.Shown finds. A panel counts as shown only
 * while GameObject.Find can see it. Audio is checked through AudioSource.isPlaying and
 * AudioListener.volume, links through the log that Game.Log captures, and reloads by comparing
 * object identity before and after a step.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	[Fact]
	public void BackKeyFollowsThePanelsInOrder () {
		Game.Open();
		Engine.Step();
		// On Home, the first Escape opens Quit and the second closes it back to Home.
		Game.Escape();
		Assert.True(Game.Shown("Quit"));
		Game.Escape();
		Assert.True(Game.Shown("Home"));
		Assert.False(Game.Shown("Quit"));
		// Escape from Top returns to Home. From Help it goes back to Options, and only then to
		// Home, so the back key retraces the path the panels were opened in.
		Game.Click("UI", "Topb");
		Game.Escape();
		Assert.True(Game.Shown("Home"));
		Game.Click("UI", "Optionb");
		Game.Click("UI", "Helpb");
		Game.Escape();
		Assert.True(Game.Shown("Options"));
		Game.Escape();
		Assert.True(Game.Shown("Home"));
		// During a run, Escape shows Pause and sets Time.timeScale to 0.
		Game.Play();
		Game.Escape();
		Assert.True(Game.Shown("Pause"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PanelButtonsShowTheirPanels () {
		Game.Open();
		Engine.Step();
		// Each panel button hides the panel it was pressed on, so Store and then Purchase replace
		// the previous panel.
		Game.Click("UI", "Storeb");
		Assert.True(Game.Shown("Store"));
		Assert.False(Game.Shown("Home"));
		Game.Click("UI", "Getmoreb");
		Assert.True(Game.Shown("Purchase"));
		Assert.False(Game.Shown("Store"));
		Game.Click("UI", "Homeb");
		Game.Click("UI", "Showquitui");
		Game.Click("UI", "QuitNobut");
		Assert.True(Game.Shown("Home"));
		// Gameoverui shows Gameover without Saveme, and Disabletimer then brings up Next.
		Game.Click("UI", "Gameoverui");
		Assert.True(Game.Shown("Gameover"));
		Assert.False(Game.Shown("Saveme"));
		Game.Click("UI", "Disabletimer");
		Assert.True(Game.Shown("Next"));
		// QuitYesbut reaches Application.Quit, which sets Engine.quit.
		Game.Click("UI", "QuitYesbut");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HomeAfterStoreOrTopFromGameOverReloadsTheLevel () {
		// From either game-over shortcut, Homeb reloads the scene. The Engine.Step is needed
		// because a level load is carried out only at the end of the frame, after which the UI
		// object is a new one.
		foreach (string button in new[] { "Storebgover", "Topbgover" }) {
			Game.Open();
			Engine.Step();
			GameObject ui = Game.Find("UI");
			Game.Click("UI", button);
			Game.Click("UI", "Homeb");
			Engine.Step();
			Assert.NotSame(ui, Game.Find("UI"));
		}
	}

	[Fact]
	public void MusicStartsTwoSecondsInOnlyWhileHomeShows () {
		Game.Open();
		// The music is silent after 99 steps and plays by step 101. The second half shows that it
		// stays off when Store has replaced Home.
		Engine.Step(99);
		AudioSource music = Game.Get<AudioSource>("UI");
		Assert.False(music.isPlaying);
		Engine.Step(2);
		Assert.True(music.isPlaying);
		Game.Click("UI", "StopBGM");
		Assert.False(music.isPlaying);
		Game.Open();
		Engine.Step();
		Game.Click("UI", "Storeb");
		Engine.Step(110);
		Assert.False(Game.Get<AudioSource>("UI").isPlaying);
	}

	[Fact]
	public void LinksOpenTheirAddresses () {
		Game.Open();
		Engine.Step();
		// OpenURL only prints, so the captured log is what is checked: the two rate buttons, on UI
		// and on Rate, each log one store link.
		string log = Game.Log(() => {
			Game.Click("UI", "Ratemy");
			Game.Click("UI", "Privacypolicy");
			Game.Click("Rate", "Ratemy");
		});
		Assert.Equal(2, Regex.Matches(log, "OpenURL market://details").Count);
		Assert.Contains("OpenURL https://privacy.example/privacypolicy", log);
	}

	[Fact]
	public void SoundVolumeIsSavedAppliedAndLoadedAgain () {
		Game.Open();
		Engine.Step();
		Game.Click("UI", "Optionb");
		Slider volume = Game.Get<Slider>("Volume");
		// Soundvolslider reads the slider's value, so the value is set first. After a step the
		// listener volume is 0.4, and reopening Options writes the stored 0.4 back over the
		// slider's 0.
		volume.value = 0.4f;
		Game.Click("Volume", "Soundvolslider");
		Engine.Step();
		Assert.Equal(0.4f, AudioListener.volume);
		Game.Click("UI", "Homeb");
		volume.value = 0f;
		Game.Click("UI", "Optionb");
		Assert.Equal(0.4f, volume.value);
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndResumeRestoresThem () {
		Playercntl pc = Game.Play();
		AudioSource sound = pc.GetComponent<AudioSource>();
		// Pause and resume must behave the same from the UI object and from Pauser. While paused,
		// z stays put over ten steps, and both the rider's sound and its engine sound stop.
		foreach (string pauser in new[] { "UI", "Pauser" }) {
			Game.Click(pauser, "Pauseg");
			float z = pc.transform.position.z;
			Engine.Step(10);
			Assert.Equal(z, pc.transform.position.z);
			Assert.False(sound.enabled);
			Assert.False(pc.enginesoundsource.isPlaying);
			Assert.True(Game.Shown("Pause"));
			Assert.False(Game.Shown("Game"));
			Game.Click(pauser, "Resumeg");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(sound.isPlaying);
			Assert.True(pc.enginesoundsource.isPlaying);
			Assert.True(Game.Shown("Game"));
			Assert.False(Game.Shown("Pause"));
		}
		// An application-pause message shows the Pause panel in the same way.
		Game.Find("Pauser").SendMessage("OnApplicationPause", true);
		Assert.True(Game.Shown("Pause"));
	}

	[Fact]
	public void ResumenowRestoresTimeAndSoundAndHidesTheResumeTimer () {
		Game.Play();
		// Pausing through Pauser shows Resumetimer. Resumenow restores time and sound at once and
		// hides the timer, while Pause stays shown.
		Game.Click("Pauser", "Pauseg");
		Assert.True(Game.Shown("Resumetimer"));
		Game.Click("Pauser", "Resumenow");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.Get<AudioSource>("Playermain").isPlaying);
		Assert.True(Game.Shown("Pause"));
		Assert.False(Game.Shown("Resumetimer"));
	}
}
