/*
 * Shoots single hit zones and checks the life left, the floating text, coin rewards and the
 * LevelCreator counters. Enemy picks the first living clone of a named prefab, so a killed enemy
 * is never picked again, and Zone finds a child collider by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HitTests {
	/// <summary>
	/// Returns null, not an exception, when no living clone of that name exists; the waiting loops
	/// below rely on this.
	/// </summary>
	static EnemyScript Enemy(string name) {
		GameObject go = GameObject.FindGameObjectsWithTag("Enemy").FirstOrDefault(e => e.name == name + "(Clone)" && e.GetComponent<EnemyScript>().life > 0);
		return go ? go.GetComponent<EnemyScript>() : null;
	}
	static GameObject Zone(EnemyScript enemy, string zone) { return enemy.transform.Find(zone).gameObject; }

	[Fact]
	public void HitZonesHurtBothKindsOfEnemyWhoDropCoinsAndShieldsBlock() {
		Run run = Run.AtLevel("bridgeIcons[1]");
		run.Do("wait 1.5");
		EnemyScript goblin = Enemy("Goblin");
		run.ShootAt(Zone(goblin, "HeadCollider"));
		Assert.True(goblin.life <= 0);
		Assert.Equal(1, LevelCreator.headshots);
		Assert.Contains("\"Headshot!\"", run.Screen());
		run.Do("wait 2");
		Assert.False(goblin);
		Assert.Equal(2, GameControlScript.coins);

		EnemyScript shielded = run.ShieldedGoblin();
		GameObject shield = shielded.transform.GetComponentInChildren<ShieldScript>().gameObject;
		run.ShootAt(Zone(shielded, "TorsoCollider"));
		// The first torso shot only removes the shield and leaves life at 1. The second shot takes
		// 0.5 off.
		Assert.Equal(1, shielded.life);
		Assert.Contains("\"Blocked\"", run.Screen());
		Assert.False(shield);
		run.ShootAt(Zone(shielded, "TorsoCollider"));
		Assert.Equal(0.5f, shielded.life);
		Assert.Equal("", run.Errors.ToString());

		run = Run.AtLevel("forestIcons[2]");
		run.Do("wait 1.5");
		EnemyScript skeleton = Enemy("SkeletonWarrior");
		run.ShootAt(Zone(skeleton, "TorsoCollider"));
		Assert.Equal(0.5f, skeleton.life);
		Assert.Contains("\"Hit\"", run.Screen());
		Assert.False(skeleton.GetComponent<MecanimAnimatorScript>().isMoving);
		run.Do("wait 1");
		Assert.True(skeleton.GetComponent<MecanimAnimatorScript>().isMoving);
		run.ShootAt(Zone(skeleton, "LegsCollider"));
		Assert.True(skeleton.life <= 0);
		Assert.Contains("\"Slowed!\"", run.Screen());
		run.Do("wait 2.5");
		Assert.False(skeleton);
		// This run's skeleton took two hits and no head hits, so enemiesHit is 2 and headshots is
		// 0. The headshot from the goblin run does not carry over.
		Assert.Equal(6, GameControlScript.coins);
		Assert.Equal(2, LevelCreator.enemiesHit);
		Assert.Equal(0, LevelCreator.headshots);
		Assert.Equal("", run.Errors.ToString());
	}

	[Fact]
	public void FireBurnsIceSlowsAndLightningChainsWithGolemExceptions() {
		Run run = Run.AtLevel("townIcons[0]", "<FireArrows>=5", "<IceArrows>=5", "<LightningArrows>=5");
		run.Do("wait 1.5");
		EnemyScript burning = Enemy("Troll");
		run.Do("key 2", "wait 0.1");
		run.ShootAt(Zone(burning, "TorsoCollider"));
		Assert.True(burning.transform.Find("Flame(Clone)"));
		float burnt = burning.life;
		run.Do("wait 0.4");
		Assert.InRange(burnt - burning.life, 0.19f, 0.21f);

		while (Enemy("Troll") == null || Enemy("Troll") == burning) run.Do("wait 0.5");
		EnemyScript frozen = Enemy("Troll");
		run.Do("key 3", "wait 0.1");
		run.ShootAt(Zone(frozen, "TorsoCollider"));
		Assert.Equal(0.5f, frozen.life);
		Assert.True(frozen.speed <= 0.05f);
		Assert.True(frozen.transform.Find("Ice(Clone)"));

		while (Enemy("Golem") == null) run.Do("wait 0.5");
		EnemyScript golem = Enemy("Golem");
		EnemyScript neighbour = null;
		while (neighbour == null) {
			run.Do("wait 0.5");
			// Needs another attacking enemy within 4 units of an attacking Golem, so the lightning
			// chain has a target to reach.
			neighbour = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<EnemyScript>())
				.FirstOrDefault(e => e != golem && golem.isAttacking && e.isAttacking && e.life > 0 && Vector3.Distance(e.transform.position, golem.transform.position) < 4);
		}
		run.Do("key 4", "wait 0.1");
		run.ShootAt(Zone(neighbour, "TorsoCollider"));
		Assert.Equal(0.5f, golem.life);
		Assert.Contains("\"Shocked\"", run.Screen());

		run.Do("key 3", "wait 0.1");
		run.ShootAt(Zone(golem, "TorsoCollider"));
		// Ice leaves the golem's life at 0.5 and adds no Ice effect. A fire arrow then takes its
		// life to -0.4 or below.
		Assert.Equal(0.5f, golem.life);
		Assert.False(golem.transform.Find("Ice(Clone)"));
		run.Do("key 2", "wait 0.1");
		run.ShootAt(Zone(golem, "TorsoCollider"));
		Assert.True(golem.life <= -0.4f);
		Assert.Equal("", run.Errors.ToString());
	}
}
