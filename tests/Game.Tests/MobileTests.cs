/*
 * Runs as Android, where progress lives in Main_File.txt in the Data folder as one line of
 * <Key>value pairs, and the bow is a BowMobileScript. Held returns that bow's current arrow and
 * Fastest the top arrow speed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MobileTests {
	[Fact]
	public void MobileProgressIsKeptInTheOneLineFile() {
		Run first = new Run(null, RuntimePlatform.Android);
		first.Do("wait 1");
		// On a first start there is no save file yet: reading it reports FileNotFoundException and
		// coins start at 0.
		Assert.Contains("FileNotFoundException", first.Errors.ToString());
		Assert.Equal(0, GameControlScript.coins);
		Assert.True(GameObject.Find("Bow").GetComponent<BowMobileScript>());
		GameControlScript.coins = 120;
		first.Do("click " + first.Control("storeIcon"), "wait 0.1");
		first.Do("click " + first.Control("FireArrowsUpgradeButton.textures[0]"), "wait 0.1");
		first.Do("click " + first.Control("X"), "wait 0.1", "click " + first.Control("pauseIcon"), "wait 0.1");
		first.Do("click " + first.Control("Quit"), "wait 0.1");
		Assert.True(Host.HasQuit);
		// After Fire Upgrade 1 is bought with 100 of the 120 coins and the game quits, the line
		// begins with <Coins>20.
		Assert.StartsWith("<Coins>20<", File.ReadAllText(Path.Combine(first.Data, "Main_File.txt")));

		Run second = new Run(first.Data, RuntimePlatform.Android);
		second.Do("wait 1");
		Assert.Equal("", second.Errors.ToString());
		Assert.Equal(20, GameControlScript.coins);
		Assert.Equal(1, GameControlScript.fireArrowsUpgradeIndex);
		Assert.Equal(1, GameControlScript.vortexIndex);
		Assert.True(GameControlScript.scopeEnabled);

		// A two-digit LevelReached that follows a key with no closing bracket is still read as 12.
		Run.Mobile("<UseScope1<LevelReached>12").Do("wait 1");
		Assert.Equal(12, GameControlScript.levelReachedIndex);
	}

	static GameObject Held() { return GameObject.Find("Bow").GetComponent<BowMobileScript>().ourArrow; }
	static float Fastest() { return GameObject.FindGameObjectsWithTag("Arrow").Max(a => a.GetComponent<Rigidbody>().velocity.magnitude); }

	[Fact]
	public void TouchBowPullsAimsAndTapShoots() {
		Run run = new Run(null, RuntimePlatform.Android);
		run.Do("wait 1");
		// Quick taps without moving shoot at about 140, the same full speed as the desktop bow's
		// two-second draw.
		for (int shot = 0; shot < 7; shot++) run.Do("touch began 640 650", "wait 0.04", "touch ended 640 650", "wait 0.04");
		Assert.InRange(Fastest(), 139, 141);
		run.Do("wait 2.5", "touch began " + run.PointOf("Play"), "wait 0.1", "touch ended " + run.PointOf("Play"), "wait 2.5");
		Assert.True(GameControlScript.isOnTutorial);

		run = Run.Mobile("<PlayedTutorial>1<LevelReached>18<RapidFireAbility1>1<UseScope1");
		run.Do("wait 1");
		run.Do("touch began " + run.PointOf("Play"), "wait 0.1", "touch ended " + run.PointOf("Play"), "wait 2.5");
		run.Do("click " + run.Control("forestIcons[0]"), "wait 0.1");
		run.Do("click " + run.Control("rapidFireIcon"), "wait 0.1", "key c", "wait 1");

		run.Do("touch began 640 400", "wait 0.1", "touch moved 640 300", "wait 0.1", "touch ended 640 300", "wait 0.04");
		// A 100-pixel upward drag gives a partial draw, with an arrow speed of about 60.
		Assert.InRange(Fastest(), 59, 61);
		run.Do("wait 2.5");

		run.Do("touch began 640 400", "wait 0.1");
		Vector3 before = Camera.main.WorldToScreenPoint(Held().transform.position + Held().transform.forward * 30);
		for (int x = 660; x <= 840; x += 20) run.Do("touch moved " + x + " 400", "wait 0.02");
		Vector3 after = Camera.main.WorldToScreenPoint(Held().transform.position + Held().transform.forward * 30);
		// Dragging the touch right turns the held arrow, so a point 30 units ahead moves more than
		// 50 pixels right on screen.
		Assert.True(after.x > before.x + 50);
		run.Do("touch ended 840 400", "wait 2.5");

		run.Do("click " + run.Control("rapidFireIcon"), "wait 0.1");
		run.Do("touch began 640 400", "wait 0.04", "touch ended 640 400", "wait 0.04");
		Assert.InRange(Fastest(), 139, 141);
		Assert.All(run.Faults(), f => Assert.Contains("FileNotFound", f));
	}

	[Fact]
	public void EndlessScreenButtonsScrollWhileHeld() {
		Run run = Run.Mobile("<PlayedTutorial>1<LevelReached>18<UseScope1");
		run.Do("wait 1");
		run.Do("touch began " + run.PointOf("Play"), "wait 0.1", "touch ended " + run.PointOf("Play"), "wait 2.5");
		run.Do("click " + run.Control("endlessLevelTexture"), "wait 0.1", "key c", "wait 3");
		Assert.Contains("scrollButtonLeft", run.Screen());
		Transform cam = Camera.main.transform;
		float x = cam.position.x;
		run.Do("touch began 13 288", "wait 2");
		// Holding the left button at 13, 288 for two seconds moves the camera 35 to 45 units in
		// +x. The camera stops when the touch ends, and the right button at 1216, 288 moves it
		// back.
		Assert.InRange(cam.position.x - x, 35, 45);
		run.Do("touch ended 13 288", "wait 0.1");
		x = cam.position.x;
		run.Do("wait 1");
		Assert.Equal(x, cam.position.x, 2);
		run.Do("touch began 1216 288", "wait 1");
		Assert.True(cam.position.x < x - 5);
		Assert.All(run.Faults(), f => Assert.Contains("FileNotFound", f));
	}
}
