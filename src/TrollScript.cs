/*
 * Only names the troll's legacy animations; its Run clip keeps its existing rate, which the base
 * Start records as full speed.
 */
using UnityEngine;

public class TrollScript : EnemyScript
{
    public override void StartSpecific()
    {
        this.damageAnimationName = "Damage";
        this.deathAnimationName = "Dead";
        this.attackAnimationName = "Attack01";
        this.movementAnimationName = "Run";
    }

    public override void UpdateSpecific()
    {
    }

    public override void ShotSpecific()
    {
    }

    public override void DieSpecific()
    {
    }
}
