/*
 * Sets the Mecanim full-speed animation rate to 0.7, which the base Start copies into
 * maxMovementAnimationSpeed.
 */
using UnityEngine;

public class SkeletonMageScript : EnemyScript
{
    public override void StartSpecific()
    {
        this.mecanimAnimationMovementSpeed = 0.7f;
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
