/*
 * Starts a forest level with every trap upgrade at 1 and checks what is placed: spikes with three
 * spike parts, five barrels, glue and a money generator. It then checks the generator's pay, a
 * barrel blast, spikes that hurt and slow, and glue at upgrade 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests {
	[Fact]
	public void TrapsArePlacedAndHurtSlowOrPay() {
		Run run = Run.AtLevel("forestIcons[0]", "<SpikesUpgrade>=1", "<ExplosiveBarrelUpgrade>=1", "<GlueTrapUpgrade>=1", "<MoneyGeneratorUpgrade>=1");
		Assert.Single(GameObject.FindGameObjectsWithTag("Spikes"));
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("ExplosiveBarrel").Length);
		Assert.Single(GameObject.FindGameObjectsWithTag("Glue"));
		Assert.Single(GameObject.FindGameObjectsWithTag("MoneyGenerator"));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Spike").Length);

		run.Do("wait 5.1");
		// The generator pays 5 coins in its first 5.1 seconds.
		Assert.Equal(5, LevelCreator.coinsGenerated);

		GameObject barrel = GameObject.FindGameObjectsWithTag("ExplosiveBarrel")[0];
		while (!Run.Enemies().Any(e => Vector3.Distance(e.transform.position, barrel.transform.position) < 5)) run.Do("wait 0.2");
		EnemyScript near = Run.Enemies().First(e => Vector3.Distance(e.transform.position, barrel.transform.position) < 5);
		run.ShootAt(barrel);
		Assert.False(barrel);
		// The blast leaves an enemy within 5 units of the barrel at 0.11 life or less.
		Assert.True(near.life <= 0.11f);
		Assert.Contains("\"Bombed\"", run.Screen());
		Assert.True(GameObject.Find("Explosion(Clone)"));

		GameObject spikes = GameObject.FindGameObjectsWithTag("Spikes")[0];
		System.Func<EnemyScript, bool> onSpikes = e => e.transform.Find("LegsCollider").GetComponent<Collider>().bounds.Intersects(spikes.GetComponent<Collider>().bounds);
		while (!Run.Enemies().Any(onSpikes)) run.Do("wait 0.2");
		EnemyScript spiked = Run.Enemies().First(onSpikes);
		float life = spiked.life;
		run.Do("wait 1");
		Assert.True(spiked.life < life);
		Assert.True(spiked.speed <= 0.52f);
		run.Do("wait 6");
		// Fewer than 3 spike parts remain after seven more seconds of enemies crossing.
		Assert.True(GameObject.FindGameObjectsWithTag("Spike").Length < 3);
		Assert.Equal("", run.Errors.ToString());

		// The glue's life follows its own upgrade level, not the spikes'.
		run = Run.AtLevel("forestIcons[0]", "<GlueTrapUpgrade>=2");
		while (!Run.Enemies().Any(e => e.hasBeenHitByGlue)) run.Do("wait 0.2");
		EnemyScript glued = Run.Enemies().First(e => e.hasBeenHitByGlue);
		// Glue slows to 0.52 or below, and a single glue object is still there after the hit.
		Assert.True(glued.speed <= 0.52f);
		run.Do("wait 0.1");
		Assert.Single(GameObject.FindGameObjectsWithTag("Glue"));
		Assert.Equal("", run.Errors.ToString());
	}
}
