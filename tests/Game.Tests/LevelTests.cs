/*
 * Plays whole levels picked from level select. Defend ends a level by shooting enemies whose torso
 * is seen, and Lose ends it by only waiting. The tests check spawning, door damage and
 * regeneration, and the coins and progress after a win or a defeat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	[Fact]
	public void LevelSpawnsItsEnemiesWhoBreakTheDoorWhichRegenerates() {
		Run run = Run.PastPlay("<LevelReached>=4", "<RegenerateLevel>=1", "<Coins>=500");
		run.Do("click " + run.Control("forestIcons[0]"), "wait 0.1");
		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.Contains("Choose your abilities", run.Screen());
		run.Do("click " + run.Control("Store"), "wait 0.1");
		Assert.Contains("You have 500 coins.", run.Screen());
		Assert.DoesNotContain("Choose your abilities", run.Screen());
		run.Do("click " + run.Control("X"), "wait 0.1");
		Assert.Contains("Choose your abilities", run.Screen());
		// No enemy spawns until Continue is pressed on the ability screen.
		Assert.Empty(Run.Enemies());
		run.Do("click " + run.Control("Continue"), "wait 2");

		string screen = run.Screen();
		Assert.Contains("\"Level 4!\"", screen);
		foreach (string part in new[] { "barEmptyTexture", "barFullTexture", "rushTexture" }) Assert.Contains(part, screen);
		// Level 4 opens with one Goblin and one Ogre, and a Troll joins within 15 seconds.
		Assert.Equal(new[] { "Goblin(Clone)", "Ogre(Clone)" }, Run.Enemies().Select(e => e.name).OrderBy(n => n));
		run.Do("wait 15");
		Assert.Contains("Troll(Clone)", Run.Enemies().Select(e => e.name));

		DoorScript door = run.Find<DoorScript>("Door");
		float top = door.transform.position.y;
		run.Do("wait 3");
		Assert.Contains(Run.Enemies(), e => e.isAttacking);
		Assert.True(door.life < door.startLife - 3);
		Assert.True(door.transform.position.y < top);
		for (int shot = 0; shot < 6 && Run.Enemies().Any(e => e.isAttacking && e.life > 0); shot++)
			run.ShootAt(Run.Enemies().First(e => e.isAttacking && e.life > 0).transform.Find("HeadCollider").gameObject);
		run.Do("wait 1.5");
		float life = door.life;
		run.Do("wait 2");
		// With RegenerateLevel 1 and the attackers shot, the door gains 0.9 to 1.1 life over two
		// seconds.
		Assert.InRange(door.life - life, 0.9f, 1.1f);
		Assert.Equal("", run.Errors.ToString());
	}

	// Shoots whatever enemy is standing until the level's end screen shows.
	static void Defend(Run run) {
		// The cap of 200 rounds makes a level that never ends fail the assertions instead of
		// hanging. Each round shoots a target or waits one second.
		for (int round = 0; round < 200 && !GameControlScript.isOnLevelScreen; round++) {
			EnemyScript target = Run.Enemies().FirstOrDefault(e => e.life > 0 && run.Seen(e.name + "/TorsoCollider"));
			if (target) run.ShootAt(target.transform.Find("TorsoCollider").gameObject);
			else run.Do("wait 1");
		}
	}

	// Waits, shooting nothing, until the door falls and the end screen shows.
	static void Lose(Run run) {
		for (int i = 0; i < 300 && !GameControlScript.isOnLevelScreen; i++) run.Do("wait 1");
		run.Do("wait 0.1");
	}

	[Fact]
	public void WinningAwardsCoinsAndUnlocksTheNextLevel() {
		Run run = Run.PastPlay();
		run.Do("key c", "wait 0.1");
		Defend(run);
		run.Do("wait 0.5");
		string screen = run.Screen();
		Assert.Contains("\"Level Complete\"", screen);
		Assert.Contains("Headshots: " + LevelCreator.headshots + "\\nHit Percentage: ", screen);
		// A win awards 101 coins on top of those picked up. On the first level these come to
		// 4+6+5+2 = 17, so the total is 118.
		Assert.Contains("Coins Collected: " + LevelCreator.coinsCollected + "\\nCoins Awarded: 101\\nTotal Coins Gained: " + (LevelCreator.coinsCollected + 101), screen);
		Assert.Equal(4 + 6 + 5 + 2, LevelCreator.coinsCollected);
		Assert.Equal(1, GameControlScript.levelReachedIndex);
		Assert.Contains("<LevelReached>\t1", run.Saved());

		run.Do("key c", "wait 1");
		// Continuing after the win loads level index 1 on Shore and keeps the 17 + 101 = 118
		// coins.
		Assert.Equal(4 + 6 + 5 + 2 + 101, GameControlScript.coins);
		Assert.Equal(1, LevelCreator.currentLevel);
		Assert.Equal("Shore", Application.loadedLevelName);
		Assert.DoesNotContain("Level Complete", run.Screen());

		// A defeat right after the win shows no award.
		run.Do("key c", "wait 0.1");
		Lose(run);
		Assert.Contains("\"Defeat\"", run.Screen());
		Assert.Contains("Coins Awarded: 0\\n", run.Screen());
		Assert.Equal("", run.Errors.ToString());
	}

	[Fact]
	public void LosingKeepsOnlyGeneratedCoins() {
		Run run = Run.PastPlay("<MoneyGeneratorUpgrade>=1");
		run.Do("key c", "wait 0.1");
		Lose(run);
		string screen = run.Screen();
		Assert.Contains("\"Defeat\"", screen);
		Assert.Contains("Coins Generated: " + LevelCreator.coinsGenerated, screen);
		// With MoneyGeneratorUpgrade 1 the generator pays more than 50 before the door falls, and
		// these generated coins are all a defeat keeps.
		Assert.True(LevelCreator.coinsGenerated > 50);
		Assert.Equal(LevelCreator.coinsGenerated, GameControlScript.coins);
		Assert.Empty(Run.Enemies());
		Assert.Equal(0, GameControlScript.levelReachedIndex);

		run.Do("click " + run.Control("Menu"), "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(GameControlScript.isOnMainMenu);
		Assert.Equal("", run.Errors.ToString());
	}
}
