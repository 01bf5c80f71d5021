/*
 * Tests drive the start scene through the Game and Engine helpers, stepping frames and checking
 * shown objects, the quit flag, ambient playback and a scripted console session whose output is
 * matched as text.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests {

	[Fact]
	public void StartSceneLoadsTheGameAfterItsFirstFrame () {
		Game.Open("start");
		Engine.Step();
		Assert.False(Game.Shown("Start"));
		Assert.True(Game.Shown("Playermain"));
	}

	[Fact]
	public void QuitbutQuitsOnEscapeAndPlaysAmbientASecondAfterStart () {
		Game.Open("start");
		Game.Escape();
		Assert.True(Engine.quit);
		Engine.Reset();
		GameObject splash = new GameObject("Splash");
		AudioSource ambient = splash.AddComponent<AudioSource>();
		splash.AddComponent<Quitbut>();
		// The 49 steps and then 2 more bracket the ambient start: silent before, playing after.
		Engine.Step(49);
		Assert.False(ambient.isPlaying);
		Engine.Step(2);
		Assert.True(ambient.isPlaying);
	}

	[Fact]
	public void ExampleSessionPlaysARunAndTheNextStartKeepsItsHiscore () {
		// Deleting the prefs file lets the first session start with no stored hiscore; the second
		// session keeps it, so its hiscore must match.
		File.Delete("prefs.txt");
		string first = Session("run 1\nclick Playermain Rollcamcon\nrun 120\nshow\n");
		string hiscore = Regex.Match(first, @"hiscore (\d+)").Groups[1].Value;
		Assert.Matches(@"score [1-9]\d*, health 1\.00", first);
		Assert.Contains("panels: Game", first);
		Assert.Contains("hiscore " + hiscore + ",", Session("show\n"));
	}

	static string Session (string input) {
		Game.Open("start");
		TextWriter was = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		// The finally restores console output even if Main throws.
		try { Game.Log(Program.Main); } finally { Console.SetOut(was); }
		return output.ToString();
	}
}
