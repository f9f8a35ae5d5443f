using UnityEngine;
using System.Collections;

public class LegacyAnimatorScript : MonoBehaviour
{
	private EnemyScript enemy;
	
	private bool shouldDie;
	public bool isBeingDamaged;
	
	void Awake()
	{
		enemy = GetComponent<EnemyScript>();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	public void Attack() 
	{
		// Plays at once, with no wait and no return to the movement animation.
		animation.Play(enemy.attackAnimationName);
	}
	
	public void Damage()
	{
		isBeingDamaged = true;
		StartCoroutine(PlayAnimationAsync(enemy.damageAnimationName));
	}
	
	public void Die()
	{
		shouldDie = true;
		StartCoroutine(PlayAnimationAsync(enemy.deathAnimationName));
	}
	
	private IEnumerator PlayAnimationAsync(string animationName) 
	{
		animation[animationName].wrapMode = WrapMode.Once;
		animation.Play(animationName);
		// Waits the clip length divided by its speed. It is scaled time, so pausing stretches the
		// wait.
		yield return new WaitForSeconds(animation[animationName].length*(1/animation[animationName].speed));
		// Once Die has been called, only the death animation destroys the enemy, and a damage
		// animation that finishes first leaves it playing.
		if (animationName == enemy.deathAnimationName) {
			enemy.DestroyAsWin();
		} else if (!shouldDie) {
			animation.Play(enemy.movementAnimationName);
		}
		isBeingDamaged = false;
	}
}
