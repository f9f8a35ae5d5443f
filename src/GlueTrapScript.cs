using UnityEngine;

public class GlueTrapScript : MonoBehaviour
{
	public AudioClip glueSound;
	
	private float life;

	void Start()
	{
		// Lifetime is 5 enemies per glue level; the trap is removed once a catch makes it negative.
		life = 5*GameControlScript.glueIndex;
	}

	void Update()
	{
		if (life < 0) {
			Destroy(gameObject);	
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == "EnemyLegs") {
			EnemyScript script = collider.GetComponent<LegsColliderScript>().parentEnemy.GetComponent<EnemyScript>();
			// Each enemy is slowed and counted only once.
			if (!script.hasBeenHitByGlue) {
				AudioSource.PlayClipAtPoint(glueSound, transform.position);
				script.HitByGlue();
				life--;
			}
		}
	}
}
