/*
 * Names the goblin's legacy animations and slows its Run clip to 0.7, which the base Start then
 * records as the full-speed animation rate.
 */
using UnityEngine;

public class GoblinScript : EnemyScript
{
    public override void StartSpecific()
    {
        this.damageAnimationName = "Damage";
        this.deathAnimationName = "Dead";
        this.attackAnimationName = "Attack01";
        this.movementAnimationName = "Run";

        this.animation[this.movementAnimationName].speed = 0.7f;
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
