/*
 * Plays runs through Game.Play and the rider's messages, then checks movement, score, the health
 * bar, pickups, attacks, deaths and the screens that follow. Score, coin and death live in static
 * fields on Playercntl, which is why Game.Open resets them before each test. Crash and Game.Meet
 * put an object on the rider's body so that their triggers meet on the next step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests {

	static Tileman Tile0 => Game.Get<Tileman>("Tile0");

	/// <summary>Kills the rider on an obstacle and waits for the game over.</summary>
	static void Crash () {
		// The car from Tile0 kills the rider. The 150 steps that follow cover the 149 after which
		// the Gameover panel appears.
		Game.Meet(Tile0.obstacles[0]);
		Engine.Step(150);
	}

	[Fact]
	public void TyresStandBeforePlayAndTurnOnceTheRunStarts () {
		Game.Open();
		Engine.Step(10);
		Transform tyre = Game.Find("Fronttire").transform;
		// Before play the tyre angle holds still between steps. After Rollcamcon and 95 steps the
		// run has begun, and a single step turns the tyre.
		float before = tyre.eulerAngles.x;
		Engine.Step();
		Assert.Equal(before, tyre.eulerAngles.x);
		Game.Click("Playermain", "Rollcamcon");
		Engine.Step(95);
		before = tyre.eulerAngles.x;
		Engine.Step();
		Assert.NotEqual(before, tyre.eulerAngles.x);
	}

	[Fact]
	public void PlayRollsTheCameraThenStartsAFreshRunAndSeedsTheStoredValues () {
		Game.Open();
		Engine.Step();
		Playercntl pc = Game.Get<Playercntl>("Playermain");
		Playercntl.coin = 5;
		Game.Click("Playermain", "Rollcamcon");
		// At 50 steps the camera roll is still going: death is still true, yet Home is already
		// hidden. By 95 the run has begun with coin reset from 5 to 0 and speed 25.
		Engine.Step(50);
		Assert.True(Playercntl.death);
		Assert.False(Game.Shown("Home"));
		Engine.Step(45);
		Assert.False(Playercntl.death);
		Assert.Equal(0, Playercntl.coin);
		Assert.InRange(Playercntl.score, 1, 20);
		Assert.Equal(25f, pc.speed);
		Assert.True(pc.enginesoundsource.isPlaying);
		Assert.True(Rotatetire.runbike);
		Assert.True(Game.Shown("Game"));
		// These are the values the stored prefs must hold at the start of this first run.
		Assert.Equal(new[] { 5, 10, 10, 10, 20, 10, 0 }, new[] { "totallifesaver", "shieldtime", "healvalue", "armourkey", "power1", "power2", "remove_ads" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(1f, PlayerPrefs.GetFloat("soundvol"));
	}

	[Fact]
	public void TiltSteersWithinTheBoundaryAndLeansAndScoreRunsAt100ASecond () {
		Playercntl pc = Game.Play();
		Transform bike = pc.dirtbike.transform;
		int score = Playercntl.score;
		float z = pc.transform.position.z;
		// Input.acceleration persists across steps, so a tilt of 0.5 steers for all 50. The rider
		// stops near x 3, at most 3.11, the bike leans to about 350 degrees, and the steps add
		// exactly 100 points and 25 units of z.
		Input.acceleration = new Vector3(0.5f, 0f, 0f);
		Engine.Step(50);
		Assert.Equal(score + 100, Playercntl.score);
		Assert.Equal(z + 25f, pc.transform.position.z, 2);
		Assert.InRange(pc.transform.position.x, 3f, 3.11f);
		Assert.InRange(bike.eulerAngles.z, 349.7f, 350.1f);
		// At a tilt of 0.05 the lean returns to about 0 degrees, and the stored hiscore matches
		// the live score.
		Input.acceleration = new Vector3(0.05f, 0f, 0f);
		Engine.Step(50);
		Assert.True(bike.eulerAngles.z > 359.5f || bike.eulerAngles.z < 0.5f);
		Assert.Equal(Playercntl.score, PlayerPrefs.GetInt("hiscore"));
	}

	[Fact]
	public void SwipeKicksOrPunchesToItsSideUntilPlayIdle () {
		Playercntl pc = Game.Play();
		BoxCollider weapon = pc.weapon.GetComponent<BoxCollider>();
		// A swipe with a positive first argument turns on the weapon collider at local x 2 and
		// sets playerattacking. Both are off again after 61 steps, and a negative swipe places the
		// weapon at -2.
		Program.Swipe(100f, 0f);
		Assert.True(weapon.enabled);
		Assert.True(Playercntl.playerattacking);
		Assert.Equal(2f, pc.weapon.transform.localPosition.x);
		Engine.Step(61);
		Assert.False(weapon.enabled);
		Assert.False(Playercntl.playerattacking);
		Program.Swipe(-100f, 0f);
		Assert.Equal(-2f, pc.weapon.transform.localPosition.x);
	}

	[Fact]
	public void ShortUpwardOrPausedSwipesDoNothing () {
		Playercntl pc = Game.Play();
		// A swipe of 8 is too short, one of (20, 100) mostly goes upward, and one made while
		// paused is ignored, so the collider stays off.
		Program.Swipe(8f, 0f);
		Program.Swipe(20f, 100f);
		Game.Click("UI", "Pauseg");
		Program.Swipe(100f, 0f);
		Assert.False(pc.weapon.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void PowerSpendsOneAndItsEffectKillsEnemiesAndClearsArrowsForASecond () {
		Playercntl pc = Game.Play();
		// Powera1 spends one of the 20 stored power1 uses and writes the new count to the label.
		Game.Click("Playermain", "Powera1");
		Assert.Equal(19, PlayerPrefs.GetInt("power1"));
		Assert.Equal("x 19", Game.Get<UILabel>("Power1count").text);
		GameObject enemy = Tile0.enemys[0], arrow = Tile0.enemys[1].GetComponent<Enemyarch>().weapon;
		// Detaching the arrow from its archer lets it be moved alone into the power effect.
		arrow.transform.parent = null;
		foreach (GameObject g in new[] { enemy, arrow }) {
			g.SetActive(true);
			g.transform.position = pc.power1.transform.position;
		}
		int score = Playercntl.score;
		Engine.Step();
		// The enemy kill adds 1000. The extra 0 to 2 points is the running score, since 100 points
		// over 50 steps comes to 2 per step.
		Assert.InRange(Playercntl.score - score, 1000, 1002);
		Assert.False(enemy.GetComponent<BoxCollider>().enabled);
		Assert.False(arrow.activeSelf);
		Assert.True(pc.power1.activeSelf);
		// The effect is gone within 50 steps.
		Engine.Step(50);
		Assert.False(pc.power1.activeSelf);
	}

	[Fact]
	public void PickupsGiveCoinsPointsShieldFlightAndLifesavers () {
		Playercntl pc = Game.Play();
		Levelman level = Game.Get<Levelman>("Level");
		GameObject coin = Game.Coin();
		Game.Meet(coin);
		// A coin adds 1 to both the run's coin count and totalcoin. item[0] gives 2000 points, and
		// the lifesaver raises the stored 5 to 6. item[3] starts flight and parents the roll
		// camera to the rider, and item[2] shows a shield that is gone after 500 steps.
		Assert.False(coin.activeSelf);
		Assert.Equal(1, Playercntl.coin);
		Assert.Equal(1, PlayerPrefs.GetInt("totalcoin"));
		int score = Playercntl.score;
		Game.Meet(level.item[0]);
		Assert.InRange(Playercntl.score - score, 2000, 2002);
		Game.Meet(level.lifesaver);
		Assert.Equal(6, PlayerPrefs.GetInt("totallifesaver"));
		Game.Meet(level.item[3]);
		Assert.True(pc.GetComponent<Animation>().IsPlaying("player go up"));
		Assert.Same(pc.transform, pc.rollcamobj.transform.parent);
		Game.Meet(level.item[2]);
		Assert.True(pc.shield.activeSelf);
		Engine.Step(500);
		Assert.False(pc.shield.activeSelf);
	}

	[Fact]
	public void HitsFromEitherSideCostHealthLessArmourAndKillAtZero () {
		Playercntl pc = Game.Play();
		// With armourkey at 100, the arrow leaves the bar at 0.19 and plays the right-side hit;
		// item[1] then adds 0.1.
		PlayerPrefs.SetInt("armourkey", 100);
		GameObject arrow = Tile0.enemys[1].GetComponent<Enemyarch>().weapon, sword = Tile0.enemys[0].transform.GetChild(1).gameObject;
		arrow.transform.parent = sword.transform.parent = null;
		Game.Meet(arrow);
		Assert.Equal(0.19f, pc.pbars.value, 3);
		Assert.True(pc.vincent.GetComponent<Animation>().IsPlaying("right _hit"));
		Game.Meet(Game.Get<Levelman>("Level").item[1]);
		Assert.Equal(0.29f, pc.pbars.value, 3);
		// While attacking, the sword's touch costs no health and turns its collider off.
		// Re-enabled and placed 0.5 to the left of the body with no attack, it plays left _hit,
		// empties the bar to 0 and kills the rider.
		Playercntl.playerattacking = true;
		Game.Meet(sword);
		Assert.Equal(0.29f, pc.pbars.value, 3);
		Assert.False(sword.GetComponent<BoxCollider>().enabled);
		Playercntl.playerattacking = false;
		sword.GetComponent<BoxCollider>().enabled = true;
		sword.transform.position = Game.Find("Body").transform.position + new Vector3(-0.5f, 0f, 0f);
		Engine.Step();
		Assert.True(pc.vincent.GetComponent<Animation>().IsPlaying("left _hit"));
		Assert.True(Playercntl.death);
		Assert.Equal(0f, pc.pbars.value);
	}

	[Fact]
	public void ObstacleKillsTheRiderAndGameOverFollowsWithAnAd () {
		Playercntl pc = Game.Play();
		GameObject car = Tile0.obstacles[0];
		Game.Meet(car);
		Assert.True(Playercntl.death);
		// After the crash the car is no longer a trigger, the bike is swapped for the ragdoll and
		// the engine sound stops.
		Assert.False(car.GetComponent<BoxCollider>().isTrigger);
		Assert.True(pc.bikeragdoll.activeSelf);
		Assert.False(pc.dirtbike.activeSelf);
		Assert.False(pc.enginesoundsource.isPlaying);
		// Gameover appears between 148 and 150 steps after the crash frame, and Showads is logged
		// in those same steps.
		Engine.Step(147);
		Assert.False(Game.Shown("Gameover"));
		string log = Game.Log(() => Engine.Step(2));
		Assert.True(Game.Shown("Gameover"));
		Assert.False(Game.Shown("Game"));
		Assert.Contains("Showads", log);
	}

	[Fact]
	public void TouchingEnemiesWhileAttackingKillsThemForPoints () {
		Game.Play();
		Program.Swipe(100f, 0f);
		int score = Playercntl.score;
		Game.Meet(Tile0.enemys[0]);
		// An attacking touch scores 100 on enemys[0] and 1000 on the bike enemy, each with up to 2
		// running points added.
		Assert.InRange(Playercntl.score - score, 100, 102);
		Assert.False(Tile0.enemys[0].GetComponent<BoxCollider>().enabled);
		score = Playercntl.score;
		Game.Meet(Tile0.enemys[1]);
		Assert.InRange(Playercntl.score - score, 1000, 1002);
		Assert.True(Tile0.enemys[1].GetComponent<Enemyarch>().bikeragdoll.activeSelf);
		Assert.False(Playercntl.death);
	}

	[Fact]
	public void WaterBesideTheBridgeDropsTheRiderAndReloadsWithoutGameOver () {
		Playercntl pc = Game.Play();
		PlayerPrefs.SetInt("armourkey", 262);
		Transform tile = Game.Find("Bridgetile").transform;
		// At z 101 and 401 the bridge tile holds a single child named Bridge. Riding onto it at
		// its x keeps the rider alive for 60 steps.
		foreach (float z in new[] { 101f, 401f }) {
			pc.transform.position = new Vector3(0f, 0f, z);
			Engine.Step(4);
			Transform bridge = tile.FindChild("Bridge");
			Assert.Single(Enumerable.Range(0, tile.childCount), i => tile.GetChild(i).gameObject.name == "Bridge");
			pc.transform.position = new Vector3(bridge.position.x, 0f, tile.position.z + 5f);
			Engine.Step(60);
			Assert.False(Playercntl.death);
		}
		// Moving 4.5 to the side drops the rider into the water. After 149 steps it is dead, below
		// y -20 and shows no Gameover; two more steps reload the scene with a new Playercntl.
		pc.transform.position = pc.transform.position + new Vector3(4.5f, 0f, 0f);
		Engine.Step(149);
		Assert.True(Playercntl.death);
		Assert.True(pc.transform.position.y < -20f);
		Assert.False(Game.Shown("Gameover"));
		Engine.Step(2);
		Assert.NotSame(pc, Game.Get<Playercntl>("Playermain"));
	}

	[Fact]
	public void SavemeSpendsALifesaverAndGoesOnWithTheScoreAndCoins () {
		Game.Play();
		// A coin is taken before the crash so that the carried-over coin can be checked.
		Game.Meet(Game.Coin());
		Crash();
		int score = Playercntl.score;
		// SavemePlay spends one of the five lifesavers, leaving 4, and resumes within two steps
		// with score and coin kept.
		Game.Click("Playermain", "SavemePlay");
		Engine.Step(2);
		Assert.Equal(4, PlayerPrefs.GetInt("totallifesaver"));
		Assert.False(Playercntl.death);
		Assert.Equal(1, Playercntl.coin);
		Assert.InRange(Playercntl.score, score, score + 2);
		Assert.True(Game.Shown("Game"));
		Assert.False(Game.Shown("Home"));
	}

	[Fact]
	public void SavemeWithNoLifesaverLeftShowsCoinShortAndNext () {
		Game.Play();
		Crash();
		// With no lifesavers left, Coinshort and Next appear and the Saveme button is hidden.
		PlayerPrefs.SetInt("totallifesaver", 0);
		Game.Click("Playermain", "SavemePlay");
		Engine.Step();
		Assert.True(Game.Shown("Coinshort"));
		Assert.True(Game.Shown("Next"));
		Assert.False(Game.Shown("Savemebut"));
	}

	[Fact]
	public void PlayAgainReloadsAndRollsTheCameraAndRestartReloads () {
		Playercntl pc = Game.Play();
		// PlayAgain reloads within two steps and skips Home, reaching speed 25 by 95 steps.
		// Restartg reloads to Home.
		Game.Click("Playermain", "PlayAgain");
		Engine.Step(2);
		Assert.NotSame(pc, Game.Get<Playercntl>("Playermain"));
		Assert.False(Game.Shown("Home"));
		Engine.Step(95);
		Assert.Equal(25f, Game.Get<Playercntl>("Playermain").speed);
		Game.Click("Playermain", "Restartg");
		Engine.Step();
		Assert.True(Game.Shown("Home"));
	}
}
