/*
 * Names the golem's legacy animations and plays its walk clip at 0.45, the rate the base Start
 * records. Base Shot gives Golem-named objects a fire bonus and ice immunity.
 */
using UnityEngine;

public class GolemScript : EnemyScript
{
    private float time;
    private float time2;

    public override void StartSpecific()
    {
        this.damageAnimationName = "hit";
        this.deathAnimationName = "death";
        this.attackAnimationName = "punch";
        this.movementAnimationName = "walk";

        this.animation["walk"].speed = 0.45f;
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
