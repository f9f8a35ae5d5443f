/*
 * Runs the game twice over the same Data folder. It checks that the coins, the level reached and
 * the Hard choice made before quitting come back on the next start, with one main camera each
 * time.
 */
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void MenuBootsOnceAndProgressSurvivesARestart() {
		Run first = new Run();
		first.Do("wait 1");
		Assert.Single(GameObject.FindGameObjectsWithTag("MainCamera"));
		Assert.Contains("Play", first.Screen());
		GameControlScript.coins = 120;
		GameControlScript.levelReachedIndex = 2;
		first.Do("key p", "wait 0.1");
		first.Do("click " + first.Control("Hard"), "wait 0.1");
		first.Do("click " + first.Control("Quit"), "wait 0.1");
		Assert.True(Host.HasQuit);

		Run second = new Run(first.Data);
		second.Do("wait 1", "key p", "wait 0.1");
		Assert.Equal(120, GameControlScript.coins);
		Assert.Equal(2, GameControlScript.levelReachedIndex);
		Assert.Contains("\"Hard\" green", second.Screen());
		Assert.Single(GameObject.FindGameObjectsWithTag("MainCamera"));

		// The second key p closes the pause menu opened above, so the 30-second wait runs in
		// unpaused time before the saved text is checked for 150 coins.
		second.Do("key p", "wait 0.1");
		GameControlScript.coins = 150;
		second.Do("wait 30");
		Assert.Contains("<Coins>\t150", second.Saved());
	}
}
