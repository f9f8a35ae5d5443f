/*
 * Drives the desktop game by shooting menu signs, choosing levels and using the bow. Level select
 * offers every level up to the one reached. The bow's arrow speed grows with draw time, and
 * special arrows are switched by keys, the scroll wheel, Change Weapon and the arrow icons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests {
	[Fact]
	public void EachMenuSignLeadsWhereItSays() {
		Run run = new Run();
		run.Do("wait 1");
		Assert.Single(GameObject.FindGameObjectsWithTag("Arrow"));
		run.Shoot(run.PointOf("Play"));
		run.Do("wait 1.5");
		// With no PlayedTutorial saved, the Play sign starts the tutorial instead of level select.
		Assert.True(GameControlScript.isOnTutorial);
		Assert.False(GameObject.Find("Title"));
		Assert.Contains("Shoot enemies' body", run.Screen());

		run = Run.PastPlay();
		Assert.Equal("Shore", Application.loadedLevelName);
		Assert.Equal(0, LevelCreator.currentLevel);

		run = Run.WithSaved("<PlayedTutorial>=1");
		run.Do("wait 1");
		run.Shoot(run.PointOf("Tutorial"));
		run.Do("wait 1.5");
		Assert.True(GameControlScript.isOnTutorial);

		run = new Run();
		run.Do("wait 1");
		run.Shoot(run.PointOf("Credits"));
		run.Do("wait 1.5");
		Assert.Contains("Alex Sample", run.Screen());
		GameObject sign = GameObject.Find("Credits");
		run.Do("click " + run.Control("Ok"), "wait 0.1");
		Assert.False(sign);
		Assert.DoesNotContain("Alex Sample", run.Screen());
		// Closing the credits reloads the menu with an arrow ready on the bow again.
		Assert.Contains("  Arrow(Clone) ", run.Screen());

		// Back on the reloaded menu, the bow is armed again and the Quit sign still works.
		run.Do("wait 1");
		Quaternion before = GameObject.Find("QuitSign").transform.rotation;
		run.Shoot(run.PointOf("Quit"));
		run.Do("wait 0.5");
		// Hitting the Quit sign tilts it and spawns a SkeletonDie effect. The game has quit two
		// seconds later, and the saved text holds the coins.
		Assert.NotEqual(before, GameObject.Find("QuitSign").transform.rotation);
		Assert.True(GameObject.Find("SkeletonDie(Clone)"));
		run.Do("wait 2");
		Assert.True(Host.HasQuit);
		Assert.Contains("<Coins>", run.Saved());
		Assert.Equal("", run.Errors.ToString());
	}

	[Fact]
	public void LevelSelectShowsReachedLevelsAndStartsOne() {
		// Every level up to and including the one reached is offered.
		Run run = Run.PastPlay("<LevelReached>=1");
		string screen = run.Screen();
		Assert.Contains("\"shoreIcons[0]\"", screen);
		Assert.Contains("\"shoreIcons[1]\"", screen);
		// With LevelReached 1 only shore levels 0 and 1 are offered, with no Endless entry. At 17
		// the last castle level and Endless appear.
		Assert.DoesNotContain("\"shoreIcons[2]\"", screen);
		Assert.DoesNotContain("Endless", screen);
		run.Do("click " + run.Control("shoreIcons[1]"), "wait 0.1");
		Assert.Equal("Shore", Application.loadedLevelName);
		Assert.Equal(1, LevelCreator.currentLevel);
		Assert.Contains("Choose your abilities", run.Screen());
		run.Do("key c", "wait 0.5");
		Assert.Contains("\"Level 2!\"", run.Screen());

		run = Run.PastPlay("<LevelReached>=17");
		Assert.Contains("\"castleIcons[2]\"", run.Screen());
		Assert.Contains("\"Endless\"", run.Screen());
		run.Do("click " + run.Control("backButtonIcon"), "wait 0.1");
		Assert.False(GameControlScript.isOnLevelSelect);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.DoesNotContain("Level\\n Select", run.Screen());
		Assert.Contains("  Arrow(Clone) ", run.Screen());
		run.Shoot(run.PointOf("Play"));
		run.Do("wait 1.5");
		Assert.Contains("Level\\n Select", run.Screen());
	}


	[Fact]
	public void DesktopBowDrawsShootsSwitchesAndRefills() {
		Run run = Run.PastPlay("<FireArrows>=1", "<LightningArrows>=1");
		run.Do("key c", "wait 0.1");
		Assert.True(GameControlScript.isPlaying);

		run.Shoot("640 500", 0.5f);
		float weak = GameObject.FindGameObjectsWithTag("Arrow").Max(a => a.GetComponent<Rigidbody>().velocity.magnitude);
		run.Do("wait 2.1");
		run.Shoot("640 500", 2);
		float strong = GameObject.FindGameObjectsWithTag("Arrow").Max(a => a.GetComponent<Rigidbody>().velocity.magnitude);
		// A 0.5 s draw gives a speed of 50 to 70, and a 2 s draw the full 139 to 141.
		Assert.InRange(weak, 50, 70);
		Assert.InRange(strong, 139, 141);

		run.Do("key 3", "wait 0.1");
		// Key 3 picks ice arrows, but none are saved, so the plain arrow stays. Key 4 picks
		// lightning.
		Assert.Equal("Arrow(Clone)", Run.Held());
		run.Do("key 4", "wait 0.1");
		Assert.Equal("LightningArrow(Clone)", Run.Held());
		run.Do("axis Mouse ScrollWheel 1", "wait 0.02", "axis Mouse ScrollWheel 0", "wait 0.1");
		// Scrolling up moves back from lightning past the empty ice slot to the plain arrow.
		// Change Weapon moves forward to fire, and with shift held it moves back again.
		Assert.Equal("Arrow(Clone)", Run.Held());
		run.Do("key Change Weapon", "wait 0.1");
		Assert.Equal("FireArrow(Clone)", Run.Held());
		run.Do("hold shift", "wait 0.02", "key Change Weapon", "wait 0.1", "release shift");
		Assert.Equal("Arrow(Clone)", Run.Held());
		Assert.DoesNotContain("arrowTextures[2]", run.Screen());
		run.Do("click " + run.Control("arrowTextures[1]"), "wait 0.1");
		Assert.Equal("FireArrow(Clone)", Run.Held());

		run.Shoot("640 500", 0.3f);
		Assert.Equal(0, GameControlScript.specialArrows[0]);
		// Shooting the last fire arrow moves the bow to the next kind still stocked, lightning,
		// and after that to the plain arrow.
		Assert.Equal("LightningArrow(Clone)", Run.Held());

		run.Shoot("640 500", 0.3f);
		Assert.Equal(0, GameControlScript.specialArrows[2]);
		Assert.Equal("Arrow(Clone)", Run.Held());
		Assert.Empty(GameObject.FindGameObjectsWithTag("QuiverArrow"));
		run.Shoot("640 500", 0.3f);
		Assert.False(GameObject.Find("Bow").GetComponent<BowComputerScript>().ourArrow);
		run.Do("wait 0.5");
		// After the third shot the bow holds nothing. Half a second later the quiver shows five
		// arrows and a plain arrow is loaded.
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("QuiverArrow").Length);
		Assert.Equal("Arrow(Clone)", Run.Held());
		Assert.Equal("", run.Errors.ToString());
	}
}
