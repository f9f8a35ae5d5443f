/*
 * Plays the tutorial from the Tutorial sign to Tutorial Complete, then checks where each ending
 * button leads. Stage returns the last living enemy found. Ok waits up to ten seconds for a
 * dialog, closes it with Return or the Ok button, and checks that it is gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests {
	static EnemyScript Stage() {
		return GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<EnemyScript>()).LastOrDefault(e => e.life > 0);
	}

	static void Ok(Run run, string dialog, bool byKey) {
		for (int i = 0; i < 100 && !run.Screen().Contains(dialog); i++) run.Do("wait 0.1");
		Assert.Contains(dialog, run.Screen());
		run.Do(byKey ? "key Return" : "click " + run.Control("Ok"), "wait 0.1");
		Assert.DoesNotContain(dialog, run.Screen());
	}


	// Shoots the Tutorial sign and plays every stage up to Tutorial Complete.
	static void PlayTutorial(Run run) {
		run.Do("wait 1");
		run.Shoot(run.PointOf("Tutorial"));
		run.Do("wait 1.5");
		Assert.False(GameObject.Find("Play"));
		Assert.True(GameObject.Find("PointingHand(Clone)"));

		Ok(run, "Shoot enemies' body\\nto", false);
		Assert.Contains("Click and hold to shoot arrows", run.Screen());
		EnemyScript warrior = Stage();
		run.ShootAt(warrior.transform.Find("LegsCollider").gameObject);
		// The warrior starts at 2 life. Legs, torso and legs again take 0.5 each, and the head
		// shot kills.
		Assert.Equal(1.5f, warrior.life);
		run.ShootAt(warrior.transform.Find("TorsoCollider").gameObject);
		Assert.Equal(1, warrior.life);
		Ok(run, "Shoot enemies' legs\\nto", true);
		Assert.Contains("Hit your enemy's legs to slow him", run.Screen());
		run.ShootAt(warrior.transform.Find("LegsCollider").gameObject);
		Assert.Equal(0.5f, warrior.life);
		Ok(run, "Shoot enemies' head\\nfor", false);
		run.ShootAt(warrior.transform.Find("HeadCollider").gameObject);
		Assert.True(warrior.life <= 0);

		string[] dialogs = { "Fire arrows do\\ndamage", "Ice arrows slow\\n down", "Lightning damages\\n nearby", "Clicking Q or W\\n activates" };
		MainMenuScript menu = run.Find<MainMenuScript>("MainMenuUI");
		string[] arrows = { "FireArrow(Clone)", "IceArrow(Clone)", "LightningArrow(Clone)" };
		for (int stage = 0; stage < 3; stage++) {
			Ok(run, dialogs[stage], false);
			Assert.Equal(arrows[stage], Run.Held());
			// Each arrow stage shoots at most 8 times and stops once no enemy is left or
			// enemyTypeIndex moves past stage + 2.
			for (int shot = 0; shot < 8 && Stage() && menu.enemyTypeIndex == stage + 2; shot++)
				run.ShootAt(Stage().transform.Find("TorsoCollider").gameObject);
		}
		Ok(run, dialogs[3], false);
		// By the last stage every special arrow has been used up.
		Assert.Equal(0, GameControlScript.specialArrows.Sum());
		EnemyScript last = Stage();
		run.ShootAt(last.transform.Find("HeadCollider").gameObject);
		// A head shot leaves the last enemy at 1 life, and pressing Q ends the tutorial within 4
		// seconds.
		Assert.Equal(1, last.life);
		Assert.Contains("\"vortexIcon\"", run.Screen());
		run.Do("key q", "wait 4");
		Assert.Contains("Tutorial\\nComplete!", run.Screen());
	}

	[Fact]
	public void TutorialTeachesHitZonesAndArrowsThenCompletes() {
		Run run = new Run();
		PlayTutorial(run);
		run.Do("click " + run.Control("Play"), "wait 0.1");
		Assert.True(GameControlScript.hasPlayedTutorial);
		// Completing the tutorial sets and saves PlayedTutorial, and its Play button goes to
		// Shore.
		Assert.Contains("<PlayedTutorial>\t1", run.Saved());
		Assert.Equal("Shore", Application.loadedLevelName);
		Assert.Equal("", run.Errors.ToString());

		// A player who has beaten a level goes back to a working menu, with no level HUD.
		run = Run.WithSaved("<LevelReached>=1");
		PlayTutorial(run);
		run.Do("click " + run.Control("Menu"), "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		foreach (string hud in new[] { "vortexIcon", "arrowTextures[0]", "\"999\"" }) Assert.DoesNotContain(hud, run.Screen());
		Assert.Contains("  Arrow(Clone) ", run.Screen());
		run.Shoot(run.PointOf("Credits"));
		run.Do("wait 1.5");
		Assert.Contains("Alex Sample", run.Screen());
		Assert.Equal("", run.Errors.ToString());
	}
}
