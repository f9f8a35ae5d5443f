/*
 * Plays the Run clip at 0.3 and names the ogre's legacy animations; the base Start afterwards
 * reads that rate as the full-speed animation rate.
 */
using UnityEngine;

public class OgreScript : EnemyScript
{
    private float time;

    public override void StartSpecific()
    {
        this.animation["Run"].speed = 0.3f;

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
