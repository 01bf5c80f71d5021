/*
 * Drives single enemies and obstacles through fixed counts of Engine.Step and moves the rider's
 * transform by hand to bring them in or out of range, then asserts their positions, animations,
 * colliders and active state. Each test begins with Game.Open, so the tiles come from a fresh
 * scene with the default seed. On a tile, enemys[0] is the walker that plays Attack_1, and
 * enemys[1] carries Enemyarch; obstacles[0] is a car and obstacles[2] a hammer monster.
 */
using UnityEngine;
using Xunit;

public class EnemyTests {

	static Tileman Tile (int i) => Game.Get<Tileman>("Tile" + i);

	/// <summary>
	/// Setting this position is how the tests place the rider, and the enemies react to it on the
	/// next step.
	/// </summary>
	static Transform Rider => Game.Find("Playermain").transform;

	[Fact]
	public void EnemymanChargesAttacksDiesHidesAndIsReborn () {
		Game.Open();
		Engine.Step(5);
		GameObject enemy = Tile(0).enemys[0];
		Animation anim = enemy.GetComponent<Animation>();
		// With the rider far away, the walker still stands at its spawn z of 40.
		Assert.Equal(40f, enemy.transform.position.z);
		// With the rider 15 units behind, five steps move the walker about one unit toward lower z
		// and show its child 1, the sword.
		Rider.position = new Vector3(0f, 0f, 25f);
		Engine.Step(5);
		Assert.Equal(39f, enemy.transform.position.z, 2);
		Assert.True(enemy.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(anim.IsPlaying("Attack_1"));
		// Three units ahead of the rider is within attack range, so a single step starts Attack_1.
		Rider.position = new Vector3(0f, 0f, enemy.transform.position.z - 3f);
		Engine.Step();
		Assert.True(anim.IsPlaying("Attack_1"));
		float z = enemy.transform.position.z;
		// Enemydie plays the fall, pushes the body 2 units on in z and sets the particle emission
		// rate to 20.
		enemy.SendMessage("Enemydie");
		Assert.True(anim.IsPlaying("Dead_2_Falling_Back"));
		Assert.Equal(z + 2f, enemy.transform.position.z, 3);
		Assert.Equal(20f, enemy.GetComponent<ParticleSystem>().emissionRate);
		// The body hides itself between 49 and 51 steps after death, which the bike-enemy test
		// narrows from the other side.
		Engine.Step(51);
		Assert.False(enemy.activeSelf);
		// The tests reactivate the object before Enemyborn, which then restarts Run_1 and turns
		// back on the collider that death turned off.
		enemy.SetActive(true);
		enemy.SendMessage("Enemyborn");
		Assert.True(anim.IsPlaying("Run_1"));
		Assert.True(enemy.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void EnemyarchWaitsAheadRidesBesideTheRiderAndStrikesOnce () {
		Game.Open();
		// Fifty steps after load, the archer waits about 50 units ahead.
		Engine.Step(50);
		Enemyarch arch = Tile(0).enemys[1].GetComponent<Enemyarch>();
		Assert.InRange(arch.transform.position.z, 50f, 50.2f);
		// With the rider 10 units behind it, 30 steps bring the archer beside the rider near x 2,
		// with its weapon shown at local x -0.8.
		Rider.position = new Vector3(0f, 0f, 40f);
		Engine.Step(30);
		Assert.InRange(arch.transform.position.x, 1.8f, 2.2f);
		Assert.True(arch.weapon.activeSelf);
		Assert.Equal(-0.8f, arch.weapon.transform.localPosition.x);
		// The weapon is hidden by hand; it is still hidden after 60 more steps, so the strike is
		// not repeated.
		arch.weapon.SetActive(false);
		Engine.Step(60);
		Assert.False(arch.weapon.activeSelf);
	}

	[Fact]
	public void KilledBikeEnemyIsHiddenASecondLaterAndRebornOnItsBike () {
		Game.Open();
		Engine.Step();
		GameObject arch = Tile(0).enemys[1];
		Enemyarch ea = arch.GetComponent<Enemyarch>();
		Rider.position = arch.transform.position - new Vector3(0f, 0f, 10f);
		Engine.Step();
		arch.SendMessage("Enemydie");
		// After 49 steps the archer still shows its bike ragdoll with the weapon gone, and two
		// more steps hide it.
		Engine.Step(49);
		Assert.True(arch.activeSelf);
		Assert.False(ea.weapon.activeSelf);
		Assert.True(ea.bikeragdoll.activeSelf);
		// Enemyborn puts the archer back on its dirt bike and hides the ragdoll.
		Engine.Step(2);
		Assert.False(arch.activeSelf);
		arch.SetActive(true);
		arch.SendMessage("Enemyborn");
		Assert.True(ea.dirtbike.activeSelf);
		Assert.False(ea.bikeragdoll.activeSelf);
		Assert.True(arch.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void HammerMonsterSwingsOnceNearTheRiderAndEveryOtherOneIsShrunk () {
		Game.Open();
		Engine.Step();
		// These are the hammer monsters of Tile0 and Tile2. Whichever order they are enabled in,
		// exactly one ends up at x scale 0.2.
		GameObject[] hammers = { Tile(0).obstacles[2], Tile(2).obstacles[2] };
		foreach (GameObject hammer in hammers) { hammer.SetActive(true); }
		Assert.Single(hammers, h => h.transform.localScale.x == 0.2f);
		foreach (GameObject hammer in hammers) { hammer.SetActive(false); }
		hammers[1].SetActive(true);
		hammers[0].SetActive(true);
		Assert.Single(hammers, h => h.transform.localScale.x == 0.2f);
		Animation swing = hammers[0].transform.GetChild(0).GetComponent<Obstaclehammermon>().weapon.GetComponent<Animation>();
		Engine.Step(2);
		Assert.False(swing.IsPlaying("snowmanattack1"));
		// Three units behind the hammer, the swing starts within one step and is over 30 steps
		// later.
		Rider.position = hammers[0].transform.position - new Vector3(0f, 0f, 3f);
		Engine.Step();
		Assert.True(swing.IsPlaying("snowmanattack1"));
		Engine.Step(30);
		Assert.False(swing.IsPlaying("snowmanattack1"));
	}

	[Fact]
	public void CarsDriveAheadNearTheRiderAndTakeAColourOnEachEnable () {
		Game.Open();
		Engine.Step();
		GameObject car = Tile(0).obstacles[0];
		Material paint = car.GetComponent<Renderer>().material;
		// Each SetActive(true) assigns a main texture again, which shows after the texture is
		// cleared and the car is enabled once more.
		car.SetActive(true);
		Assert.NotNull(paint.GetTexture("_MainTex"));
		paint.SetTexture("_MainTex", null);
		car.SetActive(false);
		car.SetActive(true);
		Assert.NotNull(paint.GetTexture("_MainTex"));
		// Within 50 steps the car drives ahead to z about 27. Once the rider is moved 100 units
		// back, it stays there.
		Engine.Step(50);
		Assert.Equal(27f, car.transform.position.z, 1);
		Rider.position = new Vector3(0f, 0f, -100f);
		Engine.Step(10);
		Assert.Equal(27f, car.transform.position.z, 1);
	}
}
