/*
 * Sets the Mecanim full-speed animation rate to 0.6, which the base Start copies into
 * maxMovementAnimationSpeed.
 */
using UnityEngine;

public class SkeletonArcherScript : EnemyScript
{
    public override void StartSpecific()
    {
        this.mecanimAnimationMovementSpeed = 0.6f;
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
