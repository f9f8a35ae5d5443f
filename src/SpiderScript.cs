/*
 * Names the spider's legacy animations and runs its walk clip at double speed, which becomes its
 * full-speed rate. It also halves the volume of the AudioSource that Attack plays.
 */
using UnityEngine;

public class SpiderScript : EnemyScript
{
    private float time;

    public override void StartSpecific()
    {
        this.animation["walk"].speed = 2f;

        this.damageAnimationName = "damage";
        this.deathAnimationName = "death";
        this.attackAnimationName = "attack_Melee";
        this.movementAnimationName = "walk";

        this.audio.volume = 0.5f;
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
