/*
 * Checks three rules. The mobile save line is parsed with multi-digit values, absent keys and a
 * last key with no closing bracket. Store costs and the coin line group thousands with commas. A
 * higher difficulty cuts arrow damage, and shields take two hits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests {
	[Fact]
	public void MobileSaveLineReadsMultiDigitMissingAndLastKeys() {
		Run run = Run.Mobile("<Coins>1500<FireArrows>7<Difficulty>2<UseScope1");
		run.Do("wait 0.1");
		Assert.Empty(run.Faults());
		Assert.Equal(1500, GameControlScript.coins);
		Assert.Equal(7, GameControlScript.specialArrows[0]);
		// Arrow counts whose keys are absent from the line stay 0.
		Assert.Equal(0, GameControlScript.specialArrows[1]);
		Assert.Equal(2, GameControlScript.difficultyIndex);
		Assert.True(GameControlScript.scopeEnabled);

		run = Run.Mobile("<Coins>15<UseScope0");
		run.Do("wait 0.1");
		Assert.Equal(15, GameControlScript.coins);
		Assert.False(GameControlScript.scopeEnabled);
	}

	[Fact]
	public void StoreGroupsThousandsInCostsAndShowsTheLevelReached() {
		Run run = Run.WithSaved("<BombAbility1>=3", "<Coins>=1199");
		run.Do("wait 1", "key s", "wait 0.1");
		run.Do("click " + run.Control("Abilities"), "wait 0.1");
		Assert.Contains("\"Fire Bomb 4\"", run.Screen());
		Assert.Contains("\"Cost: 1,200\"", run.Screen());
		run.Do("click " + run.Control("BombButton.textures[3]"), "wait 0.1");
		// With 1,199 coins against a cost of 1,200, the fourth Fire Bomb purchase is refused and
		// bombIndex stays 3.
		Assert.Equal(3, GameControlScript.bombIndex);
		Assert.Contains("\"You have 1,199 coins.\"", run.Screen());
	}

	[Fact]
	public void HarderDifficultyTakesAQuarterOffArrowsAndShieldsTakeTwoHits() {
		Run run = Run.AtLevel("bridgeIcons[1]", "<Difficulty>=1");
		run.Do("wait 1.5");
		EnemyScript goblin = GameObject.FindGameObjectsWithTag("Enemy")[0].GetComponent<EnemyScript>();
		run.ShootAt(goblin.transform.Find("TorsoCollider").gameObject);
		// At difficulty 1 a torso hit takes 0.375 instead of 0.5, a quarter less, leaving 0.625.
		Assert.Equal(0.625f, goblin.life);

		EnemyScript shielded = run.ShieldedGoblin();
		GameObject shield = shielded.transform.GetComponentInChildren<ShieldScript>().gameObject;
		run.ShootAt(shielded.transform.Find("TorsoCollider").gameObject);
		Assert.True(shield);
		run.ShootAt(shielded.transform.Find("TorsoCollider").gameObject);
		Assert.False(shield);
		Assert.Equal(1, shielded.life);
		Assert.Equal("", run.Errors.ToString());
	}
}
