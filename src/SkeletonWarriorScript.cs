/*
 * Sets the Mecanim full-speed animation rate to 0.5, which the base Start copies into
 * maxMovementAnimationSpeed.
 */
using UnityEngine;

public class SkeletonWarriorScript : EnemyScript
{
    public override void StartSpecific()
    {
        this.mecanimAnimationMovementSpeed = 0.5f;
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
