/*
 * Names the warrior's legacy animations and sets the Run clip to 0.3 before the base Start records
 * that as the full-speed animation rate.
 */
using UnityEngine;

public class WarriorScript : EnemyScript
{
    public override void StartSpecific()
    {
        this.damageAnimationName = "Damage";
        this.deathAnimationName = "Dead";
        this.attackAnimationName = "Attack01";
        this.movementAnimationName = "Run";

        this.animation[this.movementAnimationName].speed = 0.3f;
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
