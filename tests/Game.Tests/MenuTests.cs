/*
 * Covers the pause menu and the store. Pause, opened with P or the pause icon, sets Time.timeScale
 * to 0, and each row is clicked in turn. The store sells when coins cover the cost, refuses when
 * they don't, switches tabs, and shows no cost for a maxed upgrade.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void PauseMenuRowsEachDoTheirWork() {
		Run run = new Run();
		run.Do("wait 1", "key p", "wait 0.1");
		foreach (string row in new[] { "Unpause (P)", "Easy", "Med", "Hard", "Use Scope", "Mute Music (M)", "Mute Sound FX", "Main Menu", "Quit" })
			Assert.Contains("\"" + row + "\"", run.Screen());
		Assert.Equal(0, Time.timeScale);
		run.Do("click " + run.Control("Unpause (P)"), "wait 0.1");
		Assert.DoesNotContain("Unpause", run.Screen());

		run.Do("click " + run.Control("pauseIcon"), "wait 0.1");
		run.Do("click " + run.Control("Med"), "wait 0.1");
		// Med sets difficulty index 1.
		Assert.Equal(1, GameControlScript.difficultyIndex);
		run.Do("click " + run.Control("Use Scope"), "wait 0.1");
		// The scope starts on here, so one click turns it off and the row turns red.
		Assert.False(GameControlScript.scopeEnabled);
		Assert.Contains("\"Use Scope\" red", run.Screen());
		AudioSource music = run.Find<AudioSource>("GameControl");
		Assert.True(music.isPlaying);
		run.Do("click " + run.Control("Mute Music (M)"), "wait 0.1");
		Assert.False(music.isPlaying);
		// The M key turns the music back on, the same as the Mute Music row.
		run.Do("key m", "wait 0.1");
		Assert.True(music.isPlaying);
		run.Do("click " + run.Control("Mute Sound FX"), "wait 0.1");
		Assert.True(GameControlScript.isEffectMuted);

		GameObject sign = GameObject.Find("Play");
		run.Do("click " + run.Control("Main Menu"), "wait 0.1");
		// Main Menu destroys the current Play sign and a new one appears, so the menu scene has
		// been loaded again.
		Assert.False(sign);
		Assert.True(GameObject.Find("Play"));
		Assert.DoesNotContain("Unpause", run.Screen());
		Assert.Equal("", run.Errors.ToString());
	}

	[Fact]
	public void StoreSellsOnlyWhatTheCoinsCover() {
		Run run = Run.WithSaved("<Coins>=120");
		run.Do("wait 1", "key s", "wait 0.1");
		string store = run.Screen();
		Assert.Contains("\"You have 120 coins.\"", store);
		foreach (string text in new[] { "Weapons", "Defenses", "Abilities", "X", "5 Fire Arrows", "Fire Upgrade 1", "Lightning Upgrade 1", "Cost: 50", "Cost: 100" })
			Assert.Contains("\"" + text + "\"", store);

		run.Do("click " + run.Control("FireArrowsUpgradeButton.textures[0]"), "wait 0.1");
		// Fire Upgrade 1 costs 100, leaving 120 - 100 = 20 coins. The next level is offered at
		// 200, and both values reach the saved text.
		Assert.Equal(20, GameControlScript.coins);
		Assert.Contains("\"Fire Upgrade 2\"", run.Screen());
		Assert.Contains("\"Cost: 200\"", run.Screen());
		Assert.Contains("<FireUpgrade>\t1", run.Saved());
		Assert.Contains("<Coins>\t20", run.Saved());

		run.Do("click " + run.Control("IceArrowsUpgradeButton.textures[0]"), "wait 0.1");
		// The 20 coins left don't cover the ice upgrade, so the coins and its index stay
		// unchanged.
		Assert.Equal(20, GameControlScript.coins);
		Assert.Equal(0, GameControlScript.iceArrowsUpgradeIndex);

		run.Do("click " + run.Control("Abilities"), "wait 0.1");
		foreach (string text in new[] { "Slow Time 1", "Vortex 2", "Confusion 1", "Fire Bomb 1", "Door Revive 1", "Rapid Fire 1" })
			Assert.Contains("\"" + text + "\"", run.Screen());
		run.Do("click " + run.Control("Defenses"), "wait 0.1");
		foreach (string text in new[] { "Door Health 1", "Door Regeneration 1", "Spikes 1", "Explosive Barrels 1", "Glue Trap 1", "Money Generator 1" })
			Assert.Contains("\"" + text + "\"", run.Screen());

		run.Do("click " + run.Control("X"), "wait 0.1");
		// Clicking storeIcon and then pressing S leaves the store closed, so S closes a store the
		// icon opened.
		Assert.DoesNotContain("coins.", run.Screen());
		run.Do("click " + run.Control("storeIcon"), "wait 0.1", "key s", "wait 0.1");
		Assert.DoesNotContain("coins.", run.Screen());
		Assert.Equal("", run.Errors.ToString());

		// The fourth purchase maxes an upgrade: no cost line, and it cannot be bought again.
		run = Run.WithSaved("<FireUpgrade>=3", "<Coins>=1000");
		run.Do("wait 1", "key s", "wait 0.1");
		run.Do("click " + run.Control("FireArrowsUpgradeButton.textures[3]"), "wait 0.1");
		// From FireUpgrade 3 the fourth purchase costs 800, leaving 1000 - 800 = 200. Clicking the
		// fifth button buys nothing.
		Assert.Equal(200, GameControlScript.coins);
		run.Do("click " + run.Control("FireArrowsUpgradeButton.textures[4]"), "wait 0.1");
		Assert.Equal(200, GameControlScript.coins);
		Assert.Equal(4, GameControlScript.fireArrowsUpgradeIndex);
		GuiControl max = Host.Controls.First(c => c.text == "Fire Upgrade Max");
		// The Max label takes the place of the cost line, so no Cost text shares its rect.
		Assert.DoesNotContain(Host.Controls, c => c.rect.Equals(max.rect) && c.text.StartsWith("Cost"));
		Assert.Contains("\"Lightning Upgrade 1\"", run.Screen());
		Assert.Equal("", run.Errors.ToString());
	}
}
