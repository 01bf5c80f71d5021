/*
 * Tests collect coins in a run, open the store and buy, checking coin labels and stored values.
 */
using UnityEngine;
using Xunit;

public class StoreTests {

	[Fact]
	public void PickedUpCoinsShowInTheRunAndTheStoreAndAPurchaseSpendsThem () {
		Game.Play();
		for (int i = 0; i < 3; i++) {
			Game.Meet(Game.Coin());
		}
		Assert.Equal("3", Game.Get<UILabel>("Coins").text);
		Game.Click("UI", "Storeb");
		Engine.Step();
		TextMesh count = Game.Get<TextMesh>("Coincount");
		Assert.Equal("coin=3", count.text);
		// Setting 20 overrides the 3 collected coins, so showing 15 afterwards means a price of 5.
		PlayerPrefs.SetInt("totalcoin", 20);
		Game.Click("power1buy", "OnBuybut");
		Engine.Step();
		Assert.Equal("coin=15", count.text);
	}

	[Fact]
	public void BuyingAtExactlyThePriceLeavesNoCoinsAndThenCoinsFallShort () {
		Game.Open();
		Engine.Step();
		PlayerPrefs.SetInt("totalcoin", 5);
		Game.Click("UI", "Storeb");
		UILabel stock = Game.Get<UILabel>("power1stock");
		Assert.Equal("x 20", stock.text);
		// With exactly 5 coins the first buy succeeds, leaving 0; the second fails, keeping power1
		// at 21.
		Game.Click("power1buy", "OnBuybut");
		Assert.Equal(0, PlayerPrefs.GetInt("totalcoin"));
		Assert.Equal("x 21", stock.text);
		Game.Click("power1buy", "OnBuybut");
		Assert.Equal(21, PlayerPrefs.GetInt("power1"));
		Assert.True(Game.Shown("Coinshort"));
		Assert.False(Game.Shown("Scrolllist"));
	}
}
