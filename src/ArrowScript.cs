using UnityEngine;

/// <summary>
/// While held, the arrow follows the camera and moves the pointer to the target's distance. Once
/// shot, it lives TIME_SHOT_MAX seconds. Trigger hits score head, torso or legs.
/// </summary>
public class ArrowScript : MonoBehaviour 
{
	public Vector3 bonusVector;

	public float curveAngle = -50; // Angle of the arc
	public float powerAdjuster = 1;
	
	public bool canAimWithMouseDown;
	public bool isShooting;
	
	public AudioClip arrowHitAudio;
	public AudioClip specialArrowHitAudio;
	public AudioClip arrowWhooshAudio;
	
	public GameObject explosionPrefab;
	
	public LayerMask enemyColliderLayerMask;
	public LayerMask terrainLayerMask;
	public string arrowType;
	
	/// <summary>
	/// These are static, so every arrow shares them and they persist across shots. A head hit
	/// re-enables torso and legs.
	/// </summary>
	public static bool canHitHead = true, canHitTorso = true, canHitLegs = true;
	
	private bool hasBeenShot;
	private bool collided;
	private bool raycastHasHit;
	private GameObject pointer;
	private GameObject focusEnemy;
	private RaycastHit hit;
	private PointerScript pointerScript;
	
	private float distance = 15;
	private float minDistance = 15; // when aiming for nothing
	private float hitDistance;

	private readonly float TIME_SHOT_MAX = 2;
	private float timeShot;
	private float pullbackDistance;
	
	BowComputerScript bowComputerScript;
	BowMobileScript bowMobileScript;
	
	// Use this for initialization
	void Start () 
	{
		pointer = GameObject.Find("Pointer");
		pointerScript = pointer.GetComponent<PointerScript>();
		
		// Position arrow to be camera's position plus an offset, rotated by the camera's rotation
		transform.position = Camera.mainCamera.transform.position + (Camera.mainCamera.transform.rotation * bonusVector);
		
		bowComputerScript = GameObject.Find("Bow").GetComponent<BowComputerScript>();
		bowMobileScript = GameObject.Find("Bow").GetComponent<BowMobileScript>();
	}
	
	void Update () 
	{
		// Removes a stationary, unshot arrow the bow no longer holds. This runs before the pause
		// check, so it also works while paused.
		if (rigidbody.velocity.magnitude == 0 && !hasBeenShot) {
			if ((bowComputerScript && bowComputerScript.ourArrow != gameObject) ||
				(bowMobileScript && bowMobileScript.ourArrow != gameObject)) {	
				Destroy (gameObject);
			}
		}
		
		if (GameControlScript.isPaused) {
			return;
		}
		
		if (!hasBeenShot) 
		{
			// Aim the arrow with mouse down vs mouse up
			if (canAimWithMouseDown || !isShooting) {
				transform.position = Camera.mainCamera.transform.position + (Camera.mainCamera.transform.rotation * bonusVector);
				
				if (isShooting)	{
					// Pull back the arrow if we're holding down the fire button
					if (bowComputerScript) {
						// The draw stops near -2.334 / powerAdjuster. Multiplied by powerAdjuster,
						// the visible pullback is about 2.334 units for any adjuster. At 2 units/s
						// with adjuster 1, that takes about 1.17 s. The check comes before the
						// step, so one frame can overshoot.
						if (pullbackDistance > -2.334f * (1/powerAdjuster)) {
							pullbackDistance -= 2.0f * Time.deltaTime;
						}
						
						transform.position += (transform.forward * pullbackDistance * powerAdjuster);
					} else if (bowMobileScript) {
						if (pullbackDistance > -2.334f * (1/powerAdjuster)) {
							// On mobile, the pullback follows the drag distance, gated and capped by
							// the same limit.
							pullbackDistance = Mathf.Max(-bowMobileScript.changeInPosition, -2.334f * (1/powerAdjuster));
						}
						
						transform.position += (transform.forward * pullbackDistance * powerAdjuster);
					}
				}
			
				Vector3 pointerVector = transform.position + (transform.forward * distance);
				Vector3 closestEnemyPosition;
				GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
				
				if (enemies.Length > 0) {
					// Line/Box cast the arrow forward and make the arrow rotate to
					// that position, this works as long as an enemy is in front of the
					// camera
					Ray cameraRay = new Ray(Camera.mainCamera.ScreenToWorldPoint(
						(Vector2)Camera.mainCamera.WorldToScreenPoint(pointer.transform.position)),
						pointerScript.unadjustedPosition - Camera.mainCamera.transform.position);
						
					// Reset player is on enemy
					ZoomCameraScript.isOnEnemy = false;
					
					// The player counts as on an enemy while the pointer is within 10 units of the
					// last focused enemy.
					if (focusEnemy != null && Vector3.Distance(pointerScript.unadjustedPosition, focusEnemy.transform.position)< 10) {
						ZoomCameraScript.isOnEnemy = true;
					}
					
					if (Physics.Raycast(cameraRay, out hit, 200, enemyColliderLayerMask)) {
						// For the same enemy the distance may only shrink; a different enemy
						// replaces it outright.
						if ((focusEnemy == hit.collider.gameObject && Vector3.Distance(hit.point, transform.position) < distance) ||
							focusEnemy != hit.collider.gameObject) {
							distance = Vector3.Distance(hit.point, transform.position);
							focusEnemy = hit.collider.gameObject;
						}
					} else {
						// Find the closest enemy in terms of the crosshair
						float closestDistance = Vector3.Distance(pointerVector, enemies[0].transform.position);
						closestEnemyPosition = enemies[0].transform.position;
						
						for (int i = 1; i < enemies.Length; i++) {
							float distanceToCrosshair = Vector3.Distance(pointerVector, enemies[i].transform.position);
							if (distanceToCrosshair < closestDistance) {
								closestDistance = distanceToCrosshair;
								closestEnemyPosition = enemies[i].transform.position;
							}
						}
					
						distance = Vector3.Distance(transform.position, closestEnemyPosition);
					}
				} else {
					// With no enemies, the pointer sits at a fixed 15 units.
					distance = minDistance;
				}
				
				// If there is terrain in between the pointer position and the bow,
				// make the pointer go to the edge of the terrain
				if (Physics.Raycast(transform.position, transform.forward, out hit, 200, terrainLayerMask)) {
					if (hit.distance < distance) {
						// Stop 0.1 short so the pointer stays in front of the terrain surface.
						distance = hit.distance - 0.1f;
					}
				}
				
				// Place our 'pointer' to this position
				pointerScript.unadjustedPosition = Vector3.Lerp(pointerScript.unadjustedPosition, 
					transform.position + (transform.forward * distance), 0.5f);
			}
		} else {
			// After 2 seconds we destroy the arrow
			if (Time.time - timeShot > TIME_SHOT_MAX) {
				Destroy (gameObject);
			}
		}
	}
	
	public void BowBonusVector(Vector3 bowBonusVector)
	{
		// bonus vector for the arrow is in proportion to the bow
		bonusVector = bowBonusVector + new Vector3(-0.5f, -0.1f, 3.5f);
	}

	// Shoot the arrow 
	public void ShootArrow(float startPower)
	{
		LevelCreator.arrowsShot++;
		timeShot = Time.time;
	
		// Gravity stays off until the shot, so a held arrow keeps zero velocity, which the check
		// in Update relies on.
		rigidbody.useGravity = true;
		
		// Force is along the arrow's local forward; startPower is at most 7000 times the
		// multiplier.
		rigidbody.AddRelativeForce(Vector3.forward * startPower);
		
		hasBeenShot = true;
	}
	
	void OnTriggerEnter(Collider col) 
	{	
		// Some extra collision checks to make the arrow less buggy
		if (collided) {
			return;
		}
	
		if (col.tag == "EnemyHead" && canHitHead) {
			LevelCreator.enemiesHit++;
			
			collided = true;
			col.GetComponent<HeadColliderScript>().HitByArrow(arrowType);
			
			if (!GameControlScript.isEffectMuted) {
				AudioSource.PlayClipAtPoint(arrowHitAudio, transform.position);
				
				// A non-empty arrowType marks a special arrow, which adds a second sound.
				if (arrowType != string.Empty) {
					AudioSource.PlayClipAtPoint(specialArrowHitAudio, transform.position);
				}
			}
			
			canHitLegs = true;
			canHitTorso = true;
			
			Destroy(gameObject);
		} else if (col.tag == "EnemyTorso" && canHitTorso) {
			LevelCreator.enemiesHit++;
			
			collided = true;
			col.GetComponent<TorsoColliderScript>().HitByArrow(arrowType);
			
			if (!GameControlScript.isEffectMuted) {
				AudioSource.PlayClipAtPoint(arrowHitAudio, transform.position);
				
				if (arrowType != string.Empty) {
					AudioSource.PlayClipAtPoint(specialArrowHitAudio, transform.position);
				}
			}
			
			// Only when legs were disabled does a torso hit disable the torso and re-enable legs.
			if (!canHitLegs) {
				canHitTorso = false;
				canHitLegs = true;
			}
			
			Destroy(gameObject);
		} else if (col.tag == "EnemyLegs" && canHitLegs) {
			LevelCreator.enemiesHit++;
			collided = true;
			
			col.GetComponent<LegsColliderScript>().HitByArrow(arrowType);
			
			if (!GameControlScript.isEffectMuted) {
				AudioSource.PlayClipAtPoint(arrowHitAudio, transform.position);
				
				if (arrowType != string.Empty) {
					AudioSource.PlayClipAtPoint(specialArrowHitAudio, transform.position);
				}
			}
			
			if (!canHitHead) {
				canHitLegs = false;
				canHitHead = true;
			}
			
			Destroy(gameObject);
		} else if (col.tag == "Play" || col.tag == "Tutorial" || col.tag == "Quit" || col.tag == "Credits") {
			collided = true;
			col.GetComponent<MainMenuButtonScript>().OnHit(col.tag);
			
			if (!GameControlScript.isEffectMuted) {
				AudioSource.PlayClipAtPoint(arrowHitAudio, transform.position);
			}
			
			Destroy(gameObject);
		}
	}
}
