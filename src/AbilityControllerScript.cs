/*
 * Runs six timed player abilities (slow time, vortex, confusion, fire bomb, door revive and rapid
 * fire), indexed 0 to 5 in every parallel array here. ActivateAbility sets a startAbility flag. On
 * the next Update the ability starts if IsReady, SetUsed records its start time, and its effects
 * are spawned. From then on Update calls that ability's per-frame method until the method, or for
 * rapid fire an Invoke, clears abilityActive. Cooldowns, durations and target counts come from
 * DetermineLevels, which reads the upgrade levels in GameControlScript and runs again through
 * StartNextLevel.
 */
using UnityEngine;

public class AbilityControllerScript : MonoBehaviour {

	/// <summary>
	/// Starting cooldowns in seconds; Start calls DetermineLevels, which overwrites all six.
	/// </summary>
	public int[] abilityCooldown = new int[6]{40,30,30,30,30,30};
	/// <summary>
	/// Time.time at which each ability last started; IsReady and GetCooldownProgress both measure
	/// from it.
	/// </summary>
	public float[] lastAbilityActivation;
	public bool[] abilityActive;
	public bool[] startAbility;
	/// <summary>
	/// Seconds each ability stays active. DetermineLevels replaces this array and fills slots 0 and
	/// 5 from the upgrade levels.
	/// </summary>
	private float[] abilityDuration = new float[6]{7,3,5,0.5f,4.5f,5};
	/// <summary>
	/// How many tagged enemies TargetEnemies picks for each ability; only slots 1 to 3 (vortex,
	/// confusion, bomb) are set.
	/// </summary>
	private int[] enemiesTargeted;
	public Transform slowTimeStorePrefab;
	public Transform vortexStorePrefab;
	public Transform confusionStorePrefab;
	public Transform bombStorePrefab;
	public Transform doorReviveStorePrefab;
	public Transform rapidFireStorePrefab;
	public StoreItemScript[] abilityScripts;
	public AudioClip slowStart;
	public AudioClip slowFinish;
	public AudioClip heartBeat;
	public AudioClip confusionStart;
	public AudioClip vortexStart;
	public AudioClip fireStart;
	public AudioClip doorHeal;
	public AudioClip rapidFireStart;
	/// <summary>
	/// Lets the slow time finish clip play once per activation; it is set back to true when slow
	/// time starts.
	/// </summary>
	private bool playEndClip = true;
	public Transform slowTimeParticlesPrefab;
	private Transform slowTimeParticles;
	public Transform vortexPrefab;
	/// <summary>
	/// Units per second that vortex targets move toward vortexPosition.
	/// </summary>
	private float vortexSuckSpeed = 30;
	private Vector3 vortexPosition;
	private Transform vortex;
	private GameObject[] vortexEnemyGameObjects;
	private GameObject[] conEnemies;
	public Transform conParticlesPrefab;
	private Transform[] conEnemyHeads;
	private Transform[] conParticles;
	private GameObject[] fireEnemies;
	public Transform fireParticlesPrefab;
	private Transform[] fireParticles;
	/// <summary>
	/// Total damage the bomb splits evenly among the enemies it hits.
	/// </summary>
	private float bombPower;
	public Transform doorParticlesPrefab;
	private Transform doorParticles;
	public Vector3 doorParticlesPosition;
	private DoorScript doorScript;
	/// <summary>
	/// Door life restored per second while the door revive is active.
	/// </summary>
	private float reviveIncrementor;
	public Transform rapidFireParticlesPrefab;
	private Transform rapidFireParticles;
	/// <summary>
	/// Reset to 1 at the start of every Update, then raised only while slow time or rapid fire
	/// runs.
	/// </summary>
	public float pullBackDistanceAdjuster =1;
	private BowComputerScript bowComputerScript;
	private BowMobileScript bowMobileScript;
	private GameControlScript gameControlScript;
	
	// Use this for initialization
	void Start () {
		// Both bow components are looked up on the same Bow object; whichever is absent stays
		// null, and RapidFire and StartNextLevel branch on which one exists.
		gameControlScript = GameObject.Find ("GameControl").GetComponent<GameControlScript>();
		bowComputerScript = GameObject.Find ("Bow").GetComponent<BowComputerScript>();
		bowMobileScript = GameObject.Find ("Bow").GetComponent<BowMobileScript>();
		// These -50 values are replaced by DetermineLevels at the end of Start.
		lastAbilityActivation = new float[6];
		lastAbilityActivation[0] = -50;
		lastAbilityActivation[1] = -50;
		lastAbilityActivation[2] = -50;
		lastAbilityActivation[3] = -50;
		lastAbilityActivation[4] = -50;
		lastAbilityActivation[5] = -50;
		abilityActive = new bool[6]{false,false,false,false,false,false};
		startAbility = new bool[6]{false,false,false,false,false,false};
		// Store item scripts, in the same index order as the other ability arrays.
		abilityScripts = new StoreItemScript[6];
		abilityScripts [0] = slowTimeStorePrefab.GetComponent<SlowTimeButtonScript1> ();
		abilityScripts [1] = vortexStorePrefab.GetComponent<VortexButtonScript> ();
		abilityScripts [2] = confusionStorePrefab.GetComponent<ConfusionButtonScript> ();
		abilityScripts [3] = bombStorePrefab.GetComponent<BombButtonScript> ();
		abilityScripts [4] = doorReviveStorePrefab.GetComponent<WallReviveButtonScript> ();
		abilityScripts [5] = rapidFireStorePrefab.GetComponent<RapidFireButtonScript> ();
		DetermineLevels ();
	}
	
	// Update is called once per frame
	void Update () {
		// Reset first so the ability methods below can raise it for this frame only.
		pullBackDistanceAdjuster = 1;
		//Activate the Time Slow Ability
		if(startAbility[0] && IsReady(0)){
			SetUsed(0);
			playEndClip = true;
			// Particles appear 3 units in front of the camera and are parented to the bow so they
			// move with it.
			slowTimeParticles = Instantiate(slowTimeParticlesPrefab, Camera.mainCamera.transform.position + Camera.mainCamera.transform.rotation * Vector3.forward *3, Quaternion.identity) as Transform;
			slowTimeParticles.transform.parent = GameObject.Find("Bow").transform;
			AudioSource.PlayClipAtPoint(slowStart,Camera.main.transform.position);
		}
		
		//Activate the VortexAbility
		if(startAbility[1] && IsReady(1)){
			SetUsed(1);
			// Targets are fixed at activation; enemies spawned later are not pulled in.
			vortexEnemyGameObjects = TargetEnemies(enemiesTargeted[1]);
			// Integer division: levels 12, 13 and 14 give 4 and get a vortex 25 units straight
			// ahead instead of 10 up and 40 ahead, both rotated by the camera.
			if((LevelCreator.currentLevel / 3) == 4){
				vortexPosition = Camera.main.transform.position + Camera.mainCamera.transform.rotation * new Vector3(0,0,25);
			}else{
				vortexPosition = Camera.main.transform.position + Camera.mainCamera.transform.rotation * new Vector3(0,10,40);
			}
			vortex = Instantiate(vortexPrefab, vortexPosition, Quaternion.identity) as Transform;
			AudioSource.PlayClipAtPoint(vortexStart,Camera.main.transform.position, 0.5f);
		}
		//Activate the ConfusionAbility
		if(startAbility[2] && IsReady(2)){
			SetUsed(2);
			conEnemies = TargetEnemies(enemiesTargeted[2]);
			
			// Heads and particles share the enemy's index so Confusion can match them each frame.
			conEnemyHeads = new Transform[conEnemies.Length];
			conParticles = new Transform[conEnemies.Length];
			for(int x = 0; x < conEnemies.Length; x++){
				if(conEnemies[x]){
					// Only enemies that are not attacking are turned 180 degrees about the world
					// up axis and marked; attacking ones keep their heading.
					if(!conEnemies[x].GetComponent<EnemyScript>().isAttacking){
						conEnemies[x].transform.Rotate(0, 180, 0, Space.World);
						conEnemyHeads[x] = conEnemies[x].transform.Find("HeadCollider");
						conParticles[x] = Instantiate(conParticlesPrefab,conEnemyHeads[x].transform.position,Quaternion.identity) as Transform;
					}
				}else{
					if(conParticles[x])
						Destroy(conParticles[x].gameObject);
				}
			}
			AudioSource.PlayClipAtPoint(confusionStart,Camera.main.transform.position,0.1f);
			
		}
		//Activate the Fire Bomb Ability
		if(startAbility[3] && IsReady(3)){
			SetUsed(3);
			fireEnemies = TargetEnemies(enemiesTargeted[3]);
			fireParticles = new Transform[fireEnemies.Length];
			// Count only non-null slots, since TargetEnemies pads with nulls when there are fewer
			// enemies than targets.
			int targets = 0;
			for(int x = 0; x < fireEnemies.Length; x++){
				if(fireEnemies[x]){
					targets++;
				}
			}
			// Example: bomb power 5 over 4 enemies deals 1.25 each. With no enemies the float
			// division gives a non-finite value, but the loop below then touches nothing.
			float damage = bombPower/targets;
			for(int x = 0; x < fireEnemies.Length; x++){
				if(fireEnemies[x]){
					fireParticles[x] = Instantiate(fireParticlesPrefab,fireEnemies[x].transform.position + Vector3.up*2,Quaternion.identity) as Transform;
					fireEnemies[x].GetComponent<EnemyScript>().life -= damage;
				}
			}
			AudioSource.PlayClipAtPoint(fireStart,Camera.main.transform.position);
		}
		
		//Activate the DoorRevive Ability
		if(startAbility[4] && IsReady(4)){
			SetUsed(4);
			// Position comes from the DoorPosition lookup in StartNextLevel.
			doorParticles = Instantiate(doorParticlesPrefab,doorParticlesPosition,doorParticlesPrefab.rotation) as Transform;
			AudioSource.PlayClipAtPoint(doorHeal,Camera.main.transform.position,0.8f);
		}
		
		//Activate the RapidFire Ability
		if(startAbility[5] && IsReady(5)){
			SetUsed(5);
			rapidFireParticles = Instantiate(rapidFireParticlesPrefab,Camera.mainCamera.transform.position + Camera.mainCamera.transform.rotation * new Vector3(0,0,5),Camera.mainCamera.transform.rotation) as Transform;
			rapidFireParticles.parent = GameObject.Find("Bow").transform;
			// Rapid fire ends through this timed call rather than a check in RapidFire; the delay
			// is the duration set by its upgrade level.
			Invoke("DestroyRapidFire",abilityDuration[5]);
			AudioSource.PlayClipAtPoint(rapidFireStart,Camera.main.transform.position, 0.5f);
		}
		
		// Handlers run in index order, so RapidFire sees whether slow time is active this frame.
		if(abilityActive[0]){
			SlowTime();
		}
		if(abilityActive[1]){
			Vortex();
		}
		if(abilityActive[2]){
			Confusion();
		}
		if(abilityActive[3]){
			FireBomb();
		}
		if(abilityActive[4]){
			WallRevive();
		}
		if(abilityActive[5]){
			RapidFire();
		}
		// The physics step follows game speed: 0.02 s at speed 1, 0.01 s at speed 0.5.
		Time.fixedDeltaTime = 0.02F * gameControlScript.gameSpeed;
	}
	
	/// <summary>
	/// Refreshes the door reference and particle position when a Door-tagged object exists, turns
	/// off mobile tap shooting, then reapplies upgrade levels, which also makes every ability ready
	/// again.
	/// </summary>
	public void StartNextLevel(){
		GameObject door = GameObject.FindWithTag("Door");
		if(door){
			doorScript = door.GetComponent<DoorScript>();
			doorParticlesPosition = GameObject.Find ("DoorPosition").transform.position;
		}
		if(bowMobileScript){
			bowMobileScript.SetTapShot(false);
		}
		DetermineLevels();
	}
	
	
	/// <summary>
	/// Only records the request; Update starts the ability on its next frame if it is still ready.
	/// </summary>
	public void ActivateAbility(int abilityIndex){
		
		if(IsReady(abilityIndex)){
			startAbility[abilityIndex] = true;
		}
	}
	
	/// <summary>
	/// Fraction of the cooldown passed since the ability ended, capped at 1. Example: cooldown 30,
	/// duration 5, started at t=100: 0 at t=105, 0.5 at t=120, 1 from t=135. While the ability
	/// still runs it is negative.
	/// </summary>
	public float GetCooldownProgress(int abilityIndex){
		float progress = ((Time.time - abilityDuration[abilityIndex]) - lastAbilityActivation[abilityIndex]) / abilityCooldown[abilityIndex];
		if(progress > 1){
			return 1;
		}else{
			return progress;
		}
	}
	
	/// <summary>
	/// Takes the first numberOfEnemies objects tagged Enemy in the order FindGameObjectsWithTag
	/// returns them. The result always has numberOfEnemies slots: with 5 requested and 3 enemies,
	/// the last 2 stay null, so callers test each slot.
	/// </summary>
	private GameObject[] TargetEnemies(int numberOfEnemies){
		GameObject[] targetedEnemies;
		GameObject[] enemies;
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		targetedEnemies = new GameObject[numberOfEnemies];
		for(int x = 0; x < enemies.Length; x++){
			if(x < numberOfEnemies){
				targetedEnemies[x] = enemies[x];
				
			}
		}
		return targetedEnemies;
	}
	/// <summary>
	/// Must run before the per-frame handler, which times the ability from this start time.
	/// </summary>
	private void SetUsed(int abilityIndex){
		lastAbilityActivation[abilityIndex] = Time.time;
		abilityActive[abilityIndex] = true;
		startAbility[abilityIndex] = false;
	}
	public bool IsReady(int abilityIndex){
		// Ready once duration plus cooldown have passed since the last start. With the start time
		// DetermineLevels sets, -(cooldown + duration), this reduces to Time.time > 0, so every
		// ability is ready as soon as a level starts.
		if((Time.time - (abilityDuration[abilityIndex] + lastAbilityActivation[abilityIndex])) > abilityCooldown[abilityIndex] || lastAbilityActivation[abilityIndex] == 0){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Rebuilds every level-dependent stat from the static upgrade indexes. The new arrays start at
	/// zero, so any index outside the handled values leaves that ability with 0 targets, 0 bomb
	/// power or 0 duration.
	/// </summary>
	public void DetermineLevels(){
		enemiesTargeted = new int[6];
		abilityDuration = new float[6];
		//Abilitiy Durations
			abilityDuration[1] = 3f;
			abilityDuration[2] = 5f;
			abilityDuration[3] = 0.5f;
			abilityDuration[4] = 4.5f;
		//Abilitiy Cooldowns
			abilityCooldown[0] = 70;
			abilityCooldown[1] = 50;
			abilityCooldown[2] = 30;
			abilityCooldown[3] = 30;
			abilityCooldown[4] = 50;
			abilityCooldown[5] = 50;
		//Ability Advancement Stats
			reviveIncrementor = 0;
			// Slow time lasts 3 seconds plus 2 per level: level 2 gives 7.
			SetAdvancementStat(0,3 + (GameControlScript.slowTimeIndex * 2));
			// Vortex gets 1.6 targets per level, truncated: level 3 gives 4.8, so 4 enemies.
			SetAdvancementStat(1,1.6f * GameControlScript.vortexIndex);
			if(GameControlScript.confusionIndex == 1)
				SetAdvancementStat(2,5f);
			else if(GameControlScript.confusionIndex == 2)
				SetAdvancementStat(2,7f);
			else if(GameControlScript.confusionIndex == 3)
				SetAdvancementStat(2,12f);
			else if(GameControlScript.confusionIndex == 4)
				SetAdvancementStat(2,17f);
			if(GameControlScript.bombIndex == 1)
				SetAdvancementStat(3,5f);
			else if(GameControlScript.bombIndex == 2)
				SetAdvancementStat(3,7f);
			else if(GameControlScript.bombIndex == 3)
				SetAdvancementStat(3,10f);
			else if(GameControlScript.bombIndex == 4)
				SetAdvancementStat(3,17f);
			// 5 times the level to the power 1.3: level 0 gives 0, level 1 gives 5, level 2 about
			// 12.3 life per second; level 4 gives 50.
			if(GameControlScript.wallReviveIndex < 4){
				SetAdvancementStat(4,5f * Mathf.Pow(GameControlScript.wallReviveIndex,1.3f));
			}else if(GameControlScript.wallReviveIndex == 4){
				SetAdvancementStat(4,50f);
			}
			if(GameControlScript.rapidFireIndex == 1)
				SetAdvancementStat(5,5);
			else if(GameControlScript.rapidFireIndex == 2)
				SetAdvancementStat(5,7);
			else if(GameControlScript.rapidFireIndex == 3)
				SetAdvancementStat(5,10);
			else if(GameControlScript.rapidFireIndex == 4)
				SetAdvancementStat(5,16);
			// Each start time is placed one full duration plus cooldown in the past, so IsReady is
			// true and GetCooldownProgress reads 1 at once.
			lastAbilityActivation = new float[6];
			for(int x = 0; x < lastAbilityActivation.Length; x++){
				lastAbilityActivation[x] = -1*(abilityCooldown[x] + abilityDuration[x]);
			}
	}
	
	/// <summary>
	/// Runs in three phases timed from activation. In the first 1.6 s game speed falls from 1 to
	/// about 0.31 while the pull-back multiplier rises from 0 to 5, after which this object's
	/// AudioSource loops. In the last second the multiplier falls from 6 to 1, game speed climbs
	/// from 0.3 to 1.3, the finish clip plays once and the loop stops. Past the duration, speed and
	/// multiplier return to 1.
	/// </summary>
	private void SlowTime(){
		float timeElapsed = (Time.time - lastAbilityActivation[0]);
		if (timeElapsed < 1.6 ){
			gameControlScript.gameSpeed = 1 - (timeElapsed*0.43f);
			pullBackDistanceAdjuster = timeElapsed *3.125f;
		}else if(!audio.isPlaying && playEndClip){
			audio.Play();
			audio.loop = true;
		}
		
		if(timeElapsed > abilityDuration[0] -1 && timeElapsed < abilityDuration[0]){
			pullBackDistanceAdjuster = 1 + (5*(abilityDuration[0]-timeElapsed));
			if(playEndClip){
				AudioSource.PlayClipAtPoint(slowFinish,Camera.main.transform.position);
			}playEndClip = false;
			if(audio.isPlaying){
				audio.Stop();
				audio.loop = false;
			}
			gameControlScript.gameSpeed = timeElapsed - abilityDuration[0] + 1.3f;
		}else if(timeElapsed > 1.6 && timeElapsed < abilityDuration[0] - 1){
			pullBackDistanceAdjuster = 5;
		}
		 if(timeElapsed > abilityDuration[0]){
			abilityActive[0] = false;
			Destroy(slowTimeParticles.gameObject);
			gameControlScript.gameSpeed = 1;
			pullBackDistanceAdjuster = 1;
		}
		
	}
	
	
	
	/// <summary>
	/// Moves each surviving target toward the stored vortex point; after 1 s the vortex object
	/// rises at 50 units per second, but targets still head for the original point. The end check
	/// sits inside if(vortex), so it runs only while the vortex object exists; it then destroys the
	/// vortex and removes the remaining targets with DestroyAsWin.
	/// </summary>
	private void Vortex(){
		for(int x =0; x < vortexEnemyGameObjects.Length; x++){
			if(vortexEnemyGameObjects[x]){
				vortexEnemyGameObjects[x].transform.position = Vector3.MoveTowards(vortexEnemyGameObjects[x].transform.position, vortexPosition, vortexSuckSpeed * Time.deltaTime);
				// MoveTowards lands exactly on the target once it is within one step, so this
				// equality holds on arrival.
				if(vortexEnemyGameObjects[x].transform.position == vortexPosition){
					vortexEnemyGameObjects[x].GetComponent<EnemyScript>().Die();
					vortexEnemyGameObjects[x].GetComponent<EnemyScript>().DestroyAsWin();
				}
			}
		}
		if(vortex){
			if(Time.time - lastAbilityActivation[1] > 1){
				vortex.Translate(Vector3.up * Time.deltaTime * 50);
			}
			if(Time.time - lastAbilityActivation[1] > abilityDuration[1]){
					abilityActive[1] = false;
					Destroy(vortex.gameObject);
					for(int x =0; x < vortexEnemyGameObjects.Length; x++){
						if(vortexEnemyGameObjects[x]){
							vortexEnemyGameObjects[x].GetComponent<EnemyScript>().DestroyAsWin();
						}
					}
			}
		}
	}
	
	/// <summary>
	/// Keeps each marker on its enemy's head and drops markers whose enemy is gone. When the
	/// duration ends, non-attacking targets step 3 units forward along their current facing and
	/// turn back 180 degrees, and every marker is removed.
	/// </summary>
	void Confusion(){
		for(int x = 0; x < conEnemies.Length; x++){
			if(conEnemies[x]){
				if(!conEnemies[x].GetComponent<EnemyScript>().isAttacking){
					conParticles[x].position = conEnemyHeads[x].transform.position;
				}
			}else{
				if(conParticles[x])
					Destroy(conParticles[x].gameObject);
			}
		}
		if(Time.time - lastAbilityActivation[2] > abilityDuration[2]){
			for(int x = 0; x < conEnemies.Length; x++){
				if(conEnemies[x] && !conEnemies[x].GetComponent<EnemyScript>().isAttacking){
					conEnemies[x].transform.Translate(Vector3.forward * 3f);
					conEnemies[x].transform.Rotate(0, 180, 0, Space.World);
				}
				if(conParticles[x]){
					Destroy(conParticles[x].gameObject);
				}
			}
			abilityActive[2] = false;
		}
	}
	
	
	/// <summary>
	/// Removes the flame effects once the bomb duration has passed; until then each effect follows
	/// its enemy 2 units above it.
	/// </summary>
	void FireBomb(){
		if(Time.time - lastAbilityActivation[3] > abilityDuration[3]){
			for(int x = 0; x < fireParticles.Length; x++){
				if(fireParticles[x]){
					Destroy(fireParticles[x].gameObject);
				}
			}
			abilityActive[3] = false;
		}
		for(int x = 0; x < fireParticles.Length; x++){
			if(fireParticles[x] && fireEnemies[x]){
				fireParticles[x].position = fireEnemies[x].transform.position + Vector3.up * 2f;
			}
		}
	}
	
	/// <summary>
	/// Heals the door by reviveIncrementor per second, never above its startLife, for the ability's
	/// duration. It relies on doorScript, which only StartNextLevel assigns.
	/// </summary>
	void WallRevive(){
		doorScript.life += reviveIncrementor * Time.deltaTime;
		if(doorScript.life > doorScript.startLife){
			doorScript.life = doorScript.startLife;
		}
		if(Time.time - lastAbilityActivation[4] > abilityDuration[4]){
			Destroy(doorParticles.gameObject);
			abilityActive[4] = false;
		}
	}
	
	/// <summary>
	/// Runs every frame while active and has no end check; DestroyRapidFire ends it. On a computer
	/// bow it sets the pull-back multiplier to 3.5, or 5.5 when slow time is also active; on a
	/// mobile bow it turns on tap shooting.
	/// </summary>
	void RapidFire(){
		if(bowComputerScript){
			pullBackDistanceAdjuster = 3.5f;
			if(abilityActive[0]){
				pullBackDistanceAdjuster = 5.5f;
			}
		}else if(bowMobileScript){
			bowMobileScript.SetTapShot(true);
		}
		
	}
	
	/// <summary>
	/// Called through Invoke from Update; tap shooting is turned off only when the game is flagged
	/// mobile.
	/// </summary>
	void DestroyRapidFire(){
		if(GameControlScript.isMobile){
			bowMobileScript.SetTapShot(false);
		}
		abilityActive[5] = false;
		Destroy(rapidFireParticles.gameObject);
	}
	
	public void SetBombPower(float power){
		bombPower = power;
	}
	
	/// <summary>
	/// Maps one upgrade value onto the stat that ability scales. Slow time and rapid fire get
	/// durations, slow time truncated to whole seconds. Vortex, confusion and bomb get target
	/// counts, and the door revive gets its heal rate. Bomb power is half the target count,
	/// truncated: 17 targets give 8.
	/// </summary>
	public void SetAdvancementStat(int abilityIndex, float magnitude){
		if(abilityIndex == 0){
			abilityDuration[0] = (int)magnitude;
		}else if(abilityIndex == 1){
			enemiesTargeted[abilityIndex] = (int)magnitude;
		}else if(abilityIndex == 2){
			enemiesTargeted[abilityIndex] = (int)magnitude;
		}else if(abilityIndex == 3){
			enemiesTargeted[abilityIndex] = (int)magnitude;
			SetBombPower((int)(magnitude/2));
		}else if(abilityIndex == 4){
			reviveIncrementor = magnitude;
		}else if(abilityIndex == 5){
			abilityDuration[abilityIndex] = magnitude;
		}
	}
}
