/*
 * Moves the rider across tile thresholds by placing it at each boundary and stepping once. After
 * each step it inspects the tile that Levelman has moved to the front of the road, checking its
 * obstacle, enemies, coins, items, the lifesaver and Levelman.enemybikerate.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests {

	/// <summary>Moves the rider past one tile threshold a frame, and checks each tile Levelman moves ahead.</summary>
	static void Ride (int tiles, Action<int, Transform> check) {
		Transform player = Game.Find("Playermain").transform;
		GameObject[] road = Game.Get<Levelman>("Level").tile;
		for (int i = 0; i < tiles; i++) {
			// Positions step by 50 with an offset of 1, so each frame crosses one threshold. For
			// example, i = 3 puts the rider at z 151.
			player.position = new Vector3(0f, 0f, 50f * i + 1f);
			Engine.Step();
			// The recycled tile is taken to be the one with the largest z after the step.
			check(i, road.Select(t => t.transform).OrderBy(t => t.position.z).Last());
		}
	}

	static int Coins (Transform tile) => Enumerable.Range(0, tile.childCount).Count(i => tile.GetChild(i).tag == "collectable");

	[Fact]
	public void RecycledTileGetsAnObstacleAndARebornEnemyOnlyWhenTheChanceIsMet () {
		Game.Open();
		Engine.Step();
		// Every enemy is killed and given 60 steps to hide, so any active enemy on a recycled tile
		// was reborn there, at local z 40 or 45. The ride must see both one enemy and none.
		foreach (Tileman tile in UnityEngine.Object.FindObjectsOfType(typeof(Tileman))) {
			foreach (GameObject enemy in tile.enemys) { enemy.SendMessage("Enemydie"); }
		}
		Engine.Step(60);
		bool met = false, missed = false;
		Ride(16, (i, tile) => {
			// Tiles with any other tag are skipped.
			if (tile.tag != "tile") { return; }
			Tileman tm = tile.GetComponent<Tileman>();
			Assert.Single(tm.obstacles, o => o.activeSelf);
			GameObject[] enemies = tm.enemys.Where(e => e.activeSelf).ToArray();
			met |= enemies.Length == 1;
			missed |= enemies.Length == 0;
			foreach (GameObject enemy in enemies) {
				Assert.True(enemy.GetComponent<BoxCollider>().enabled);
				Assert.Contains(enemy.transform.localPosition.z, new[] { 40f, 45f });
			}
		});
		Assert.True(met);
		Assert.True(missed);
	}

	[Fact]
	public void CoinsFillTilesWithoutEnemiesAndItemsAndLifesaversComeOnTheirCount () {
		Game.Open();
		Engine.Step();
		Levelman level = Game.Get<Levelman>("Level");
		// With this counter preset to 198, the lifesaver is expected only on ride 1, placed 35
		// units into that tile.
		PlayerPrefs.SetInt("lifesaverspawner", 198);
		int items = 0;
		Ride(22, (i, tile) => {
			// A tile with an active enemy holds no coins; otherwise it holds seven collectables.
			if (tile.tag == "tile") { Assert.Equal(tile.GetComponent<Tileman>().enemys.Any(e => e.activeSelf) ? 0 : 7, Coins(tile)); }
			// Items placed 30 units into the tile may appear only on rides 9 and 20, and both must
			// occur.
			if (level.item.Any(g => g.activeSelf && g.transform.position.z == tile.position.z + 30f)) {
				items++;
				Assert.Contains(i, new[] { 9, 20 });
			}
			Assert.Equal(i == 1, level.lifesaver.activeSelf && level.lifesaver.transform.position.z == tile.position.z + 35f);
		});
		Assert.Equal(2, items);
	}

	[Fact]
	public void EnemiesGetLikelierWithDistanceDownToAFloor () {
		Game.Open();
		Engine.Step();
		int[] rates = new int[101];
		// Game.Open sets the rate to 8, and it is 7 by ride 0. It then falls to 6, 5, 4 and 3 at
		// rides 6, 18, 36 and 60, and is still 3 at ride 100.
		Ride(rates.Length, (i, tile) => rates[i] = Levelman.enemybikerate);
		Assert.Equal(new[] { 7, 7, 6, 6, 5, 5, 4, 4, 3, 3 }, new[] { 0, 5, 6, 17, 18, 35, 36, 59, 60, 100 }.Select(i => rates[i]));
	}
}
