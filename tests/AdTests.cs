/*
 * Checks that the ad object requests an ad and an interstitial at startup, shows an interstitial
 * only on the second and fourth of four Showads calls, and stays the same single Addscript after
 * Restartg reloads the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests {

	[Fact]
	public void OneAdObjectRequestsAdsAndShowsAnInterstitialOnEveryOtherShowads () {
		Game.Open();
		string start = Game.Log(() => Engine.Step());
		Assert.Contains("RequestAd", start);
		Assert.Contains("RequestInterstitial", start);
		GameObject ads = Game.Find("Admobman");
		string[] calls = Enumerable.Range(0, 4).Select(i => Game.Log(() => ads.SendMessage("Showads"))).ToArray();
		Assert.Equal(new[] { false, true, false, true }, calls.Select(log => log.Contains("ShowInterstitial")));
		Game.Click("Playermain", "Restartg");
		Engine.Step();
		Assert.Single(Object.FindObjectsOfType(typeof(Addscript)));
		Assert.Same(ads, Game.Find("Admobman"));
	}
}
