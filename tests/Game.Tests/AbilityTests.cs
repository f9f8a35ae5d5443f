/*
 * Plays one level three times with six abilities owned, driving it through screen text, clicks and
 * keys and reading the scripts' fields. The first run keeps the slow-time and vortex icons that
 * start out green. It checks that q slows the game and that w's vortex removes one enemy while its
 * icon fills back. The second run picks confusion and bomb instead. The third picks door revive
 * and rapid fire and checks how the door heals and how fast arrows fly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AbilityTests {
	static readonly string[] owned = { "<SlowTimeAbility1>=1", "<VortexAbility1>=1", "<ConfusionAbility1>=1", "<BombAbility1>=1", "<WallReviveAbility2>=1", "<RapidFireAbility1>=1" };

	/// <summary>
	/// An icon's fill is read as the height of the first Button whose text is that icon, so a
	/// cooldown shows up as a height that grows back.
	/// </summary>
	static float Fill(string icon) { return Host.Controls.First(c => c.kind == "Button" && c.text == icon).rect.height; }

	[Fact]
	public void ChosenAbilitiesWorkThenCoolDown() {
		Run run = Run.ToLevel("forestIcons[0]", owned);
		foreach (string icon in new[] { "slowTimeIcon", "vortexIcon", "confusionIcon", "bombIcon", "doorReviveIcon", "rapidFireIcon" })
			Assert.Contains("\"" + icon + "\"", run.Screen());
		Assert.Contains("\"slowTimeIcon\" green", run.Screen());
		Assert.Contains("\"vortexIcon\" green", run.Screen());
		run.Do("click " + run.Control("Continue"), "wait 2");
		AbilityControllerScript abilities = run.Find<AbilityControllerScript>("AbilityControl");
		GameControlScript control = run.Find<GameControlScript>("GameControl");

		float slowed = Time.time;
		run.Do("key q", "wait 1");
		Assert.InRange(control.gameSpeed, 0.55f, 0.75f);
		Assert.InRange(Time.timeScale, 0.55f, 0.75f);
		Assert.True(abilities.pullBackDistanceAdjuster > 2);
		Assert.Contains("\"backgroundCircleIncomplete\"", run.Screen());
		while (Time.time - slowed < 4.2f) run.Do("wait 0.02");
		// The loop above waited until 4.2 seconds of game time had passed since q, by which point
		// the adjuster must have grown into 4.5 to 6.
		Assert.InRange(abilities.pullBackDistanceAdjuster, 4.5f, 6);
		run.Do("key q", "wait 14");
		// A second q plus 14 seconds brings back full speed, while ability 0 is still not ready.
		Assert.Equal(1, control.gameSpeed);
		Assert.False(abilities.IsReady(0));

		EnemyScript pulled = Run.Enemies()[0], left = Run.Enemies()[1];
		run.Do("key w", "wait 0.1");
		Assert.True(GameObject.Find("Vortex(Clone)"));
		run.Do("wait 2.5");
		// A destroyed Unity object converts to false, so the first enemy must be gone and the
		// second must still exist.
		Assert.False(pulled);
		Assert.True(left);
		run.Do("wait 1");
		Assert.False(GameObject.Find("Vortex(Clone)"));
		float filled = Fill("vortexIcon");
		// Right after the vortex ends its icon is almost empty, and ten more seconds must add 15
		// to 25 to its height.
		Assert.InRange(filled, 0, 5);
		run.Do("wait 10");
		Assert.InRange(Fill("vortexIcon") - filled, 15, 25);

		run = Run.ToLevel("forestIcons[0]", owned);
		run.Do("click " + run.Control("confusionIcon"), "wait 0.1");
		run.Do("click " + run.Control("bombIcon"), "wait 0.1");
		Assert.Contains("\"confusionIcon\" green", run.Screen());
		// Clicking two other icons must leave slow time no longer shown green.
		Assert.DoesNotContain("\"slowTimeIcon\" green", run.Screen());
		run.Do("click " + run.Control("Continue"), "wait 3");
		Vector3 door = GameObject.Find("Door").transform.position;
		EnemyScript turned = Run.Enemies()[0];
		Vector3 before = turned.transform.position;
		run.Do("click " + run.Control("confusionIcon"), "wait 2");
		// Confusion first sends the enemy away from the door, and once it has worn off the enemy
		// faces the door again.
		Assert.True(Vector3.Distance(turned.transform.position, door) > Vector3.Distance(before, door));
		run.Do("wait 3.5");
		Assert.True(Vector3.Dot(turned.transform.forward, door - turned.transform.position) > 0);
		run.Do("key w", "wait 0.1");
		// Keys q and w use the first and second chosen abilities, so w here is the bomb, which
		// must leave every enemy at zero life or below.
		Assert.All(Run.Enemies(), e => Assert.True(e.life <= 0));

		run = Run.ToLevel("forestIcons[0]", owned);
		run.Do("click " + run.Control("doorReviveIcon"), "wait 0.1");
		run.Do("click " + run.Control("rapidFireIcon"), "wait 0.1", "key c", "wait 23");
		DoorScript doorScript = run.Find<DoorScript>("Door");
		float hurt = doorScript.life;
		// The door must have lost more than 2 life, so the revive has something to restore.
		Assert.True(hurt < doorScript.startLife - 2);
		run.Do("key q", "wait 1");
		Assert.True(doorScript.life > hurt);
		run.Do("wait 3");
		Assert.InRange(doorScript.life, doorScript.startLife - 1, doorScript.startLife);
		run.Do("key w", "wait 0.1");
		run.Shoot("640 400", 0.4f);
		float rapid = GameObject.FindGameObjectsWithTag("Arrow").Max(a => a.GetComponent<Rigidbody>().velocity.magnitude);
		// Rapid fire shows as the fastest arrow's speed, which must be 150 to 175.
		Assert.InRange(rapid, 150, 175);
		run.Do("wait 5");
		// Slot 5 is rapid fire, the sixth owned ability. Five seconds later it is over and the
		// adjuster is back at 1.
		Assert.False(abilities.abilityActive[5]);
		Assert.Equal(1, run.Find<AbilityControllerScript>("AbilityControl").pullBackDistanceAdjuster);
		Assert.Equal("", run.Errors.ToString());
	}
}
