/*
 * An explosive barrel blows up when an Arrow-tagged collider enters its trigger. It calls
 * HitByBarrel on every enemy torso within a radius set from the barrel upgrade index, then plays a
 * sound, spawns an effect and destroys itself.
 */
using UnityEngine;

public class ExplosiveBarrelScript : MonoBehaviour
{
    private float explosionRadius;

    public AudioClip explosionSound;

    public GameObject explosionPrefab;

    // Use this for initialization
    private void Start()
    {
        // The radius grows 2 per upgrade: index 0 gives 5, and index 2 gives 9.
        this.explosionRadius = 5 + 2 * GameControlScript.explosiveBarrelIndex;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Arrow")
        {
            this.Explode();
        }
    }

    private void Explode()
    {
        Collider[] col = Physics.OverlapSphere(transform.position, this.explosionRadius);

        foreach (Collider enemy in col)
        {
			if (!enemy)
            {
                continue;
            }

            if (enemy.tag != "EnemyTorso")
            {
                continue;
            }

            enemy.GetComponent<TorsoColliderScript>().parentEnemy.GetComponent<EnemyScript>().HitByBarrel();
        }

        AudioSource.PlayClipAtPoint(this.explosionSound, transform.position);
        Instantiate(this.explosionPrefab, transform.position + Vector3.up * 1, Quaternion.identity);
        Destroy(gameObject);
    }
}
