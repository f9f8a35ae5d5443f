using UnityEngine;

public class GlueTrapScript : MonoBehaviour
{
	public AudioClip glueSound;
	
	private float life;

	void Start()
	{
		// Uses spikesIndex, not glueIndex: lifetime is 5 enemies per spikes level. At level 0 life
		// is 0, and the trap is removed only after one more catch makes it negative.
		life = 5*GameControlScript.spikesIndex;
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
