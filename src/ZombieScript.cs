/*
 * Lifts the zombie 2.2 units when it starts, and removes its object as soon as the base Die
 * sequence finishes.
 */
using UnityEngine;

public class ZombieScript : EnemyScript
{
    public override void StartSpecific()
    {
        Vector3 pos = this.transform.position;
        pos.y += 2.2f;

        this.transform.position = pos;
    }

    public override void UpdateSpecific()
    {
    }

    public override void ShotSpecific()
    {
    }

    public override void DieSpecific()
    {
        Destroy(this.gameObject);
    }
}
