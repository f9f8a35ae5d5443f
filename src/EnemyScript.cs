/*
 * Drives one enemy that walks toward the door, takes hits and dies. Start lets the subclass's
 * StartSpecific set animation names and rates first, then records full speed and full animation
 * rate and aims at the door or at a level- and row-specific point. OnTriggerEnter re-aims the
 * enemy at turn colliders. Each Update either attacks the door when close enough, or moves and
 * scales the animation to the current speed, then recovers slowdowns, drains burn damage and plays
 * deferred hit audio. Shot applies arrow effects and refreshes the damage multiplier that the
 * HeadShot, TorsoShot and LegsShot methods read, and Die runs once when life reaches zero.
 */
using System;
using UnityEngine;

public abstract class EnemyScript : MonoBehaviour
{
    public float life = 1.0f;
    public float speed = 1.0f;
    public float attackPower = 1.0f;

    /// <summary>
    /// Full walking speed, copied from speed in Start; slows subtract from speed and Update climbs
    /// back toward this value.
    /// </summary>
    private float maxSpeed;
    /// <summary>
    /// Scale for arrow hit damage, recomputed by every Shot call that gets past the death check; it
    /// holds 0 until the first such call.
    /// </summary>
    private float damageMultiplier;
    /// <summary>
    /// Remaining burn budget: each Fire hit adds to it, and Update drains it and life at the same
    /// 0.5 per second, so a budget of 1 costs 1 life over 2 seconds.
    /// </summary>
    private float damageOverTime = 0;
    /// <summary>
    /// Latch so Die runs only once while life stays at or below zero on later frames; it also makes
    /// Shot return false.
    /// </summary>
    private bool hasDied;

    /// <summary>
    /// Distance to destinationPosition at which Update switches from walking to attacking the door.
    /// </summary>
    private float distanceFromDoorMin = 2;

    public GameObject popupTextPrefab;

    /// <summary>
    /// Coin prefabs by worth as Die uses them: index 0 bronze, 1 silver, 2 gold.
    /// </summary>
    public GameObject[] coins = new GameObject[3];

    public GameObject flame;
    public GameObject ice;
    public GameObject lightning;

    public int coinValue;

    public int row;

    private DoorScript doorScript;

    /// <summary>
    /// Mecanim subclasses set their full-speed animation rate here before Start reads it; Update
    /// later overwrites it with that rate scaled by current speed.
    /// </summary>
    public float mecanimAnimationMovementSpeed;
    public float maxMovementAnimationSpeed;

    public bool isAttacking;

    private LegacyAnimatorScript legacyAnimator;
    private MecanimAnimatorScript mecanimAnimator;
    private GameObject door;

    public string damageAnimationName;
    public string deathAnimationName;
    public string attackAnimationName;
    public string movementAnimationName;

    public AudioClip deathAudio;
    public AudioClip damageAudio;

    /// <summary>
    /// Set by Shot and consumed on the next alive Update, so the damage clip plays at most once per
    /// frame and only if the enemy survived the hit.
    /// </summary>
    private bool hitAudioNeedsToPlay = false;

    public bool hasBeenHitByGlue;

    private Vector3 startPos;
    /// <summary>
    /// Point at the door's x and z but at the door's minY height; both the attack range check and
    /// the Dest turn colliders use it.
    /// </summary>
    private Vector3 destinationPosition;

    private void Awake()
    {
        // A missing LegacyAnimatorScript is taken to mean a Mecanim enemy, and mecanimAnimator is
        // then used without a null check, so every enemy needs one of the two.
        this.legacyAnimator = GetComponent<LegacyAnimatorScript>();
        this.mecanimAnimator = GetComponent<MecanimAnimatorScript>();
    }

    // Use this for initialization
    private void Start()
    {
        // Runs first so subclasses have set movementAnimationName, the legacy clip speed or
        // mecanimAnimationMovementSpeed before the full-speed animation rate is read below.
        this.StartSpecific();

        this.maxSpeed = this.speed;

        if (this.legacyAnimator != null)
        {
            this.maxMovementAnimationSpeed = this.animation[this.movementAnimationName].speed;
        }
        else
        {
            this.maxMovementAnimationSpeed = this.mecanimAnimationMovementSpeed;
        }

        // GameObject.Find returns null when no object is named Door, and the next line then
        // throws.
        this.door = GameObject.Find("Door");
        this.doorScript = this.door.GetComponent<DoorScript>();

        this.destinationPosition = new Vector3(this.door.transform.position.x, this.doorScript.minY, this.door.transform.position.z);
        transform.LookAt(this.destinationPosition);

        // Level-specific headings override the door heading: in Town, rows 1 and 2 face Dest1 or
        // Dest2 while other rows keep facing the door; in Endless, rows 0 to 2 face their Turn
        // object, whose trigger later re-aims them.
        if (Application.loadedLevelName == "Town")
        {
            if (this.row == 1)
                transform.LookAt(GameObject.Find("Dest1").transform.position);
            else if (this.row == 2)
                transform.LookAt(GameObject.Find("Dest2").transform.position);
        }
        else if (Application.loadedLevelName == "Endless")
        {
            if (this.row == 0)
            {
                transform.LookAt(GameObject.Find("Turn0").transform.position);
            }
            else if (this.row == 1)
            {
                transform.LookAt(GameObject.Find("Turn1").transform.position);
            }
            else if (this.row == 2)
            {
                transform.LookAt(GameObject.Find("Turn2").transform.position);
            }
        }
    }

    public abstract void DieSpecific();
    public abstract void StartSpecific();
    public abstract void UpdateSpecific();
    public abstract void ShotSpecific();

    // Update is called once per frame
    private void Update()
    {
        // Dead enemies skip movement, recovery, burn and hit audio, but UpdateSpecific still runs
        // every frame.
        if (this.life <= 0)
        {
            if (!this.hasDied)
            {
                this.Die();
                this.hasDied = true;
            }
        }
        else
        {
            // Attacks only while the door has life; once the door reaches zero, enemies in range
            // fall through to the walking branches.
            if (this.doorScript.life > 0 && Vector3.Distance(transform.position, this.destinationPosition) < distanceFromDoorMin)
            {
                this.Attack();
            }
            else if (this.legacyAnimator != null && !this.legacyAnimator.isBeingDamaged)
            {
                // Legacy path, used only while no damage animation is flagged; a negative speed,
                // as left by ice, stops movement and animation instead of walking backward.
                if (this.speed >= 0)
                {
                    transform.Translate(Vector3.forward * this.speed * Time.deltaTime);

                    if (!animation.isPlaying)
                    {
                        animation.Play();
                    }

                    // Animation rate follows walk speed: at half maxSpeed the walk clip plays at
                    // half its full rate.
                    animation[this.movementAnimationName].speed = this.speed / this.maxSpeed * this.maxMovementAnimationSpeed;
                }
                else if (animation.isPlaying)
                {
                    animation.Stop();
                }
            }
            else if (this.legacyAnimator == null && this.mecanimAnimator.isMoving)
            {
                // Mecanim path, moving only while the animator reports isMoving; the scaled rate
                // is stored in mecanimAnimationMovementSpeed instead of on a clip.
                if (this.speed >= 0)
                {
                    transform.Translate(Vector3.forward * this.speed * Time.deltaTime);

                    if (!this.mecanimAnimator.IsPlaying())
                    {
                        this.mecanimAnimator.Play();
                    }

                    this.mecanimAnimationMovementSpeed = this.speed / this.maxSpeed * this.maxMovementAnimationSpeed;
                }
                else if (this.mecanimAnimator.IsPlaying())
                {
                    this.mecanimAnimator.Stop();
                }
            }

            // Recovers 5% of maxSpeed per second, so going from 0 back to full takes 20 seconds;
            // the last step can overshoot maxSpeed slightly.
            if (this.speed < this.maxSpeed)
            {
                this.speed += this.maxSpeed * 0.05f * Time.deltaTime;
            }

            // Example: one Fire hit at upgrade 0 adds 1, which burns for 2 seconds and removes 1
            // life.
            if (this.damageOverTime > 0)
            {
                this.damageOverTime -= 0.5f * Time.deltaTime;
                this.life -= 0.5f * Time.deltaTime;
            }

            if (this.hitAudioNeedsToPlay)
            {
                if (this.life > 0 && !GameControlScript.isEffectMuted)
                {
                    AudioSource.PlayClipAtPoint(this.damageAudio, transform.position);
                }
                this.hitAudioNeedsToPlay = false;
            }
        }

        this.UpdateSpecific();
    }

    /// <summary>
    /// Removes the enemy at once through DestroyAsWin, with no coins, death audio or death
    /// animation.
    /// </summary>
    public void NearbyExplosion(float distanceFromExplosion)
    {
        this.DestroyAsWin();
    }

    /// <summary>
    /// Returns false for a dead enemy, or for an Ice arrow on an object whose name starts with
    /// Golem; otherwise applies the arrow's effect, queues hit audio and returns true. An arrowType
    /// matching no branch, such as "NONE" or "None", only refreshes the multiplier and queues
    /// audio. Part damage comes from separate calls.
    /// </summary>
    public bool Shot(string arrowType)
    {
        if (this.hasDied)
        {
            return false;
        }

        // Example: difficultyIndex 0 gives 1.0, and difficultyIndex 2 gives 0.5.
        this.damageMultiplier = 1 - GameControlScript.difficultyIndex * 0.25f;

        if (arrowType == "Fire")
        {
            GameObject flameClone = (GameObject)Instantiate(this.flame, transform.position + new Vector3(0, transform.lossyScale.y / 2, 0), Quaternion.identity);
            flameClone.transform.parent = transform;

            // Burn time grows with upgrades: index 0 gives 1, index 1 gives 1.25. The flame lives
            // twice that, which matches how long the 0.5-per-second drain takes.
            float time = 1 + 0.25f * Mathf.Pow(GameControlScript.fireArrowsUpgradeIndex, 1.3f);
            flameClone.GetComponent<DestroyScript>().Invoke("DestroyMe", time * 2);

            this.damageOverTime += time;

            // Golem-named enemies take +1 multiplier from fire, so 0.5 at difficulty 2 becomes
            // 1.5.
            if (this.name.StartsWith("Golem"))
            {
                this.damageMultiplier += 1;
            }
        }
        else if (arrowType == "Ice")
        {
            if (name.StartsWith("Golem"))
            {
                return false;
            }

            GameObject iceClone = (GameObject)Instantiate(this.ice, transform.position + new Vector3(0, transform.lossyScale.y / 2, 0), Quaternion.identity);
            iceClone.transform.parent = transform;

            // Upgrade 0 gives 1, which removes a full maxSpeed. Upgrade 2 gives 1.7, leaving a
            // full-speed enemy at -0.7 maxSpeed, standing still for 14 seconds of recovery. The
            // ice effect lives time*20 seconds.
            float time = 1 + 0.35f * GameControlScript.iceArrowsUpgradeIndex;
            iceClone.GetComponent<DestroyScript>().Invoke("DestroyMe", time * 20);

            this.speed -= this.maxSpeed * time;
        }
        else if (arrowType == "Lightning")
        {
            GameObject lightningClone = (GameObject)Instantiate(this.lightning, transform.position + new Vector3(0, transform.lossyScale.y / 2, 0), Quaternion.identity);
            lightningClone.transform.parent = transform;

            // The effect is removed after the particle emitter's maxEnergy, its longest particle
            // lifetime.
            lightningClone.GetComponent<DestroyScript>().Invoke("DestroyMe", lightningClone.particleEmitter.maxEnergy);

            this.CreatePopupText("Shocked", UnityEngine.Random.Range(6f, 8f), UnityEngine.Random.Range(4f, 6f), 1, new Color(0.000f, 1f, 0.933f));

            // Chain radius is 5 at upgrade 0 and grows as the upgrade index to the power 1.3.
            Collider[] col = Physics.OverlapSphere(transform.position, 5 + 0.5f * Mathf.Pow(GameControlScript.lightningArrowsUpgradeIndex, 1.3f));
            foreach (Collider enemy in col)
            {
                if (!enemy)
                {
                    continue;
                }

                if (enemy.tag != "EnemyTorso")
                {
                    continue;
                }

                // Skips this enemy's own torso.
                if (enemy.GetComponent<TorsoColliderScript>().parentEnemy == gameObject)
                {
                    continue;
                }

                // Shot("NONE") matches no arrow branch, so the chain stops after one hop; it
                // filters out dead neighbours and sets the neighbour's multiplier, which
                // LightningShot then uses.
                if (enemy.GetComponent<TorsoColliderScript>().parentEnemy.GetComponent<EnemyScript>().Shot("NONE"))
                {
                    enemy.GetComponent<TorsoColliderScript>().parentEnemy.GetComponent<EnemyScript>().LightningShot();
                }
            }
        }

        this.hitAudioNeedsToPlay = true;

        return true;
    }

    /// <summary>
    /// Deals 1 times the multiplier from the latest Shot call and counts toward
    /// LevelCreator.headshots.
    /// </summary>
    public void HeadShot()
    {
        this.life -= 1 * this.damageMultiplier;
        this.CreatePopupText("Headshot!", 7, 5, 1, Color.red);
        LevelCreator.headshots++;

        this.PlayDamageAnimation();
    }

    public void TorsoShot()
    {
        this.life -= 0.5f * this.damageMultiplier;
        this.CreatePopupText("Hit", 7, 5, 1, new Color(1.0f, 0.517f, 0.000f));

        this.PlayDamageAnimation();
    }

    public void LegsShot()
    {
        this.life -= 0.5f * this.damageMultiplier;
        // Cuts speed by a quarter of its magnitude: 2 becomes 1.5, while a negative -1 becomes
        // -1.25, lengthening the stall.
        this.speed -= Mathf.Abs(this.speed) * 0.25f;
        this.CreatePopupText("Slowed!", 7, 5, 2, Color.yellow);

        this.PlayDamageAnimation();
    }

    public void LightningShot()
    {
        // Only the base 0.5 is scaled by difficulty; the upgrade bonus is added unscaled, so
        // multiplier 0.5 with upgrade 2 gives 0.25 + 0.5 = 0.75.
        this.life -= 0.5f * this.damageMultiplier + GameControlScript.lightningArrowsUpgradeIndex * 0.25f;
        this.CreatePopupText("Shocked", UnityEngine.Random.Range(6f, 8f), UnityEngine.Random.Range(4f, 6f), 1, new Color(0.000f, 1f, 0.933f));

        GameObject lightningClone = (GameObject)Instantiate(this.lightning, transform.position + new Vector3(0, transform.lossyScale.y / 2, 0), Quaternion.identity);
        lightningClone.transform.parent = transform;

        lightningClone.GetComponent<DestroyScript>().Invoke("DestroyMe", lightningClone.particleEmitter.maxEnergy);

        this.PlayDamageAnimation();
    }

    public void HitBySpikes()
    {
        // Caps speed at half of max without raising slower speeds; the damage is scaled by
        // deltaTime, so a call every frame costs 0.1 life per second.
        if (this.speed > this.maxSpeed * 0.5f)
        {
            this.speed = this.maxSpeed * 0.5f;
        }

        this.life -= 0.1f * Time.deltaTime;
    }

    public void HitByBarrel()
    {
        // Barrel damage ignores the multiplier: 0.5 at index 0, 1.3 at index 2. The Shot("None")
        // that follows only refreshes the multiplier and queues hit audio.
        this.life -= 0.5f + 0.4f * GameControlScript.explosiveBarrelIndex;
        this.CreatePopupText("Bombed", UnityEngine.Random.Range(6f, 8f), UnityEngine.Random.Range(4f, 6f), 1, new Color(0.48f, 0.086f, 0.086f));

        this.Shot("None");

        this.PlayDamageAnimation();
    }

    public void HitByGlue()
    {
        // Only sets the glue flag; the slowdown matches the one from spikes.
        this.hasBeenHitByGlue = true;

        if (this.speed > this.maxSpeed * 0.5f)
        {
            this.speed = this.maxSpeed * 0.5f;
        }
    }

    public void DestroyAsWin()
    {
        Destroy(this.gameObject);
    }

    private void CreatePopupText(string text, float startZ, float endZ, float time, Color color)
    {
        // The popup spawns at the world origin; its own script gets the duration, start and end z,
        // and text, and its color goes on the renderer's material.
        GameObject popupTextClone = (GameObject)Instantiate(this.popupTextPrefab, Vector3.zero, Quaternion.identity);
        PopupTextScript ptscript = popupTextClone.GetComponent<PopupTextScript>();

        ptscript.textTime = time;
        ptscript.startZ = startZ;
        ptscript.endZ = endZ;

        ptscript.text = text;

        popupTextClone.renderer.material.color = color;
    }

    private void Attack()
    {
        // Level index 0 returns early, so no door damage, sound or attack animation happens there.
        if (Application.loadedLevel == 0)
        {
            return;
        }

        // Starts the attack sound only when it is not already playing, so it isn't restarted every
        // frame.
        if (GameControlScript.isPlaying && !GameControlScript.isEffectMuted && !audio.isPlaying)
        {
            audio.Play();
        }

        this.isAttacking = true;

        // attackPower is door life removed per second, spread across frames by deltaTime.
        float damage = this.attackPower * Time.deltaTime;
        this.doorScript.life -= damage;

        if (this.life > 0)
        {
            if (this.legacyAnimator != null)
            {
                this.legacyAnimator.Attack();
            }
            else
            {
                this.mecanimAnimator.Attack();
            }
        }
    }

    public void Die()
    {
        Destroy(GetComponent<BoxCollider>());

        if (!GameControlScript.isEffectMuted)
        {
            AudioSource.PlayClipAtPoint(this.deathAudio, transform.position);
        }

        LevelCreator.coinsCollected += this.coinValue;

        // Coin split: coinValue 20 gives 2 gold, and the remainder 4 gives 1 silver and 1 bronze,
        // so 2*8 + 3 + 1 adds back up to 20. Integer Random.Range excludes its maximum, so offsets
        // run from -3 to 2 on each axis.
        int gold = this.coinValue / 8;

        for (int i = 0; i < gold; i++)
        {
            Instantiate(this.coins[2], transform.position + new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3)), Quaternion.identity);
        }

        int silver = (this.coinValue % 8) / 3;

        for (int i = 0; i < silver; i++)
        {
            Instantiate(this.coins[1], transform.position + new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3)), Quaternion.identity);
        }

        int bronze = (this.coinValue % 8) % 3;

        for (int i = 0; i < bronze; i++)
        {
            Instantiate(this.coins[0], transform.position + new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3)), Quaternion.identity);
        }

        this.speed = 0;
        this.attackPower = 0;

        if (this.legacyAnimator != null)
        {
            this.legacyAnimator.Die();
        }
        else
        {
            this.mecanimAnimator.Die();
        }

        // Runs last, after rewards and the death animation have started; ZombieScript destroys its
        // object here.
        this.DieSpecific();
    }

    private void OnTriggerEnter(Collider col)
    {
        // A TurnN trigger aims at DestN, and any Dest trigger aims at the door destination, so
        // Endless enemies go from Turn to Dest to door.
        if (col.tag == "TurnCollider")
        {
            if (col.name.StartsWith("Dest"))
            {
                this.transform.LookAt(this.destinationPosition);
            }
            else if (col.name == "Turn0")
            {
                this.transform.LookAt(GameObject.Find("Dest0").transform);
            }
            else if (col.name == "Turn1")
            {
                this.transform.LookAt(GameObject.Find("Dest1").transform);
            }
            else if (col.name == "Turn2")
            {
                this.transform.LookAt(GameObject.Find("Dest2").transform);
            }
        }
    }

    private void PlayDamageAnimation()
    {
        // Skipped once life is at or below zero, leaving the animation to Die.
        if (this.life > 0)
        {
            if (this.legacyAnimator != null)
            {
                this.legacyAnimator.Damage();
            }
            else
            {
                this.mecanimAnimator.Damage();
            }
        }
    }
}
