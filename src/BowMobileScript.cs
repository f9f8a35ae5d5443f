/*
 * Drives the bow from touch input on each physics step. A touch starts a draw and aims the loaded
 * arrow at the point under the finger. Pulling the finger down builds power, while sustained
 * sideways or upward drags switch to aiming, where finger motion steers the aim point instead.
 * Lifting the finger, or losing all touches while drawing, calls FireArrow, which launches the
 * arrow, spends a special arrow from the shared counts in GameControlScript and resets the draw
 * state. A draw can only aim once CreateNewArrow has supplied an arrow.
 */
using UnityEngine;

public class BowMobileScript : MonoBehaviour
{
	public Vector3 bonusVector;
	public Vector3 bonusEulerVector;
	Vector3 touchPosition;
	Vector3 endPosition;
	Vector2 secondTapStartPosition;
	Vector2 aimingStartPosition;

	float arrowPower;
	float arrowVolume;
	
	float bonusVectorInitialZ;
	
	public GameObject ourArrow;
	private ArrowScript ourArrowScript;

	public AudioClip arrowSound;
	public AudioClip arrowWhoosh;

	private float lastScrollTime;
	
	private QuiverScript quiverScript;
	public bool isShooting;
	public bool powerMaxed;

	private bool isShiftDown;
	private bool tapShot;
	
	private AbilityControllerScript abilitiesScript;
	
	/// <summary>
	/// Index 0 is the plain arrow; any index n above 0 draws on GameControlScript.specialArrows[n -
	/// 1].
	/// </summary>
	public GameObject[] arrowPrefabs = new GameObject[4];

	private int arrowTypeIndex;

	//Aiming stuff
	public float changeInPosition;
	
	/// <summary>
	/// Per-axis flags, with [0] for sideways and [1] for vertical; once set, that axis steers the
	/// aim point until FireArrow clears it.
	/// </summary>
	bool[] aiming;
	/// <summary>
	/// Per-axis counters that rise on drag steps and fall by 1 on quiet steps; above 10 they set
	/// the matching aiming flag.
	/// </summary>
	float[] aimCounter;
	
	/// <summary>
	/// Previous positions of the first [0] and second [1] finger, used to turn positions into
	/// per-step movement.
	/// </summary>
	Vector2[] lastTouchPosition;
	
	ZoomCameraScript zoomCameraScript;

	float maxPower = 7000;

	private float powerMultiplier = 6000.0f;

	//Arrow Prediction
	public LayerMask enemyColliderLayerMask;
	RaycastHit hit;

	void Start() {
		bonusVector = new Vector3(0,0,5);
		bonusEulerVector = new Vector3(0,330,90);
		
		CreateNewArrow();

		quiverScript = GameObject.Find("Quiver").GetComponent<QuiverScript>();
		zoomCameraScript = GameObject.Find("ZoomCamera").GetComponent<ZoomCameraScript>();
		

		if(GameObject.Find("AbilityControl")) {
			abilitiesScript = GameObject.Find("AbilityControl").GetComponent<AbilityControllerScript>();
		}

		lastTouchPosition = new Vector2[2];
		aiming = new bool[2];
		aimCounter = new float[2];
	}
	
	void FixedUpdate() {

		if(GameControlScript.isPaused) {
			return;
		}

		AmmoDisplayScript.arrowTypeIndex = arrowTypeIndex;

		if(GameControlScript.isOnMainMenu) {
			tapShot = true;
		}


		int i = Input.touchCount;
		
		// Fires when every touch is gone while drawing, so a draw whose touch vanishes without an
		// Ended phase still shoots.
		if(i == 0 && isShooting == true) {
			FireArrow();
		}
		

		if(i > 0) {
			var touch = Input.GetTouch(0);
			Vector2 touchLocation = touch.position;
			
			if(touch.phase == TouchPhase.Began) {

				if(!GameControlScript.isEffectMuted) {
					audio.Play();
				}
				
				// A touch while no arrow is loaded, as during a reload, draws nothing, so lifting it
				// does not shoot the last arrow again.
				isShooting = ourArrow != null;
				touchPosition = touchLocation;
				
				if(ourArrow) {
					SetArrowRotation();
				}
				
				// Tap shots skip the pull: the touch alone loads full power.
				if(tapShot == true) {
					arrowPower = 7000;
				}
				
			}
		}
		
		// Everything below needs a loaded arrow and a running clock; the touch-began handling
		// above still runs without them.
		if(!ourArrow || Time.timeScale == 0) {
			return;
		}
		
		// Keeps the bow at bonusVector in the camera's local frame, 5 units straight ahead with
		// the default (0,0,5).
		transform.position = Camera.mainCamera.transform.position + Camera.mainCamera.transform.rotation * bonusVector;
		transform.rotation = ourArrow.transform.rotation;
		
		if(i > 0) {
			var touch = Input.GetTouch(0);
			Vector2 touchLocation = touch.position;

			if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {

				isShooting = true;
				
				if(aiming[0] == false) {
					//Drag Left/Right
					
					float initialAimValue = aimCounter[0];
					
					// endPosition still holds last step's touch, so this is per-step sideways
					// movement. More than 4 pixels adds 5, so three such steps give 5, 10, 15 and
					// switch to aiming; a quiet step takes 1 off, floored at 0.
					float dragDifference = touchLocation.x - endPosition.x;
					
					if(dragDifference < -4 || dragDifference > 4) {
						aimCounter[0] += 5;
					}
					
					if(aimCounter[0] == initialAimValue) {
						aimCounter[0]--;
					}
					
					if(aimCounter[0] < 0) {
						aimCounter[0] = 0;
					}
					
					if(aimCounter[0] > 10) {
						aiming[0] = true;
					}
				}

				if(aiming[1] == false) {
					//Drag Up/Down
					
					float initialAimValue = aimCounter[1];
					
					float dragDifference = touchLocation.y - endPosition.y;
					
					// Upward steps over 3 pixels add 3, or 6 once power is maxed, so four steps
					// reach 12 and switch to aiming. Downward steps only count after power is
					// maxed, so a normal pull-back does not trip this.
					if(dragDifference > 3) {
						if(powerMaxed == true) {
							aimCounter[1] += 6;
						}
						else {
							aimCounter[1] += 3;
						}
					}
					if(dragDifference < -1 && powerMaxed == true) {
						aimCounter[1] += 5;
					}
					
					if(aimCounter[1] == initialAimValue) {
						aimCounter[1]--;
					}
					
					if(aimCounter[1] < 0) {
						aimCounter[1] = 0;
					}
					
					if(aimCounter[1] > 10) {
						aiming[1] = true;
					}
				}
				
				// Must come after both counters, which compare against the previous step's
				// position.
				endPosition = touchLocation;
				if(tapShot == true) {
					maxPower = 7000;
				}
				else if(aiming[1] == false) {
					//Pull Back
					if(touchPosition.y > endPosition.y) {
						// Pull is measured from the touch start and divided by 200 pixels. A
						// 200-pixel pull gives 1.0, so 6000 power with an adjuster of 1; 240
						// pixels gives 7200, clamped to 7000 with powerMaxed set. Moving above the
						// start keeps the last value.
						changeInPosition = touchPosition.y - endPosition.y;
						changeInPosition = changeInPosition / 200;
					}
					
					float abilityAdjuster = 1;
					
					if(abilitiesScript) {
						abilityAdjuster = abilitiesScript.pullBackDistanceAdjuster;
					}
					ourArrowScript.powerAdjuster = abilityAdjuster;
					powerMultiplier = 6000.0f * abilityAdjuster;

					maxPower = 7000 * abilityAdjuster;
					
					// Power only rises during a draw; easing the finger back up does not lower it.
					if(arrowPower < powerMultiplier * changeInPosition) {
						arrowPower = powerMultiplier * changeInPosition;
					}

					if(arrowPower > maxPower) {
						arrowPower = maxPower;
						powerMaxed = true;
					}
					else if(arrowPower < 0) {
						arrowPower = 0;
					}

					// This 0..1 ratio tints the HUD and later sets the release sound volume.
					float currentPowerRatio = arrowPower / maxPower;

					zoomCameraScript.SetHUDColor(currentPowerRatio);
					
					ourArrowScript.BowBonusVector(bonusVector);

					arrowVolume = currentPowerRatio;
				}

				if(aiming[0] == true || aiming[1] == true) {

					if(aiming[0] == true) {
						// In aiming mode the aim point follows 70% of the finger's per-step
						// movement on each locked axis. Once vertical aiming is set, the pull-back
						// block above is skipped, so power stays frozen.
						touchPosition.x += (touchLocation.x - lastTouchPosition[0].x) * 0.7f;
					}
					
					if(aiming[1] == true) {
						touchPosition.y += (touchLocation.y - lastTouchPosition[0].y) * 0.7f;
					}
					
					if(i > 1) {
						var touch2 = Input.GetTouch(1);
						Vector2 touchLocation2 = touch2.position;
						
						// A fresh second touch seeds its previous position, so its first delta is
						// zero.
						if(touch2.phase == TouchPhase.Began) {
							lastTouchPosition[1] = touchLocation2;
						}
						
						// A second finger steers at 70% horizontally and 30% vertically.
						touchPosition.x += (touchLocation2.x - lastTouchPosition[1].x) * 0.7f;
						touchPosition.y += (touchLocation2.y - lastTouchPosition[1].y) * 0.3f;
						
						lastTouchPosition[1] = touchLocation2;
					}
					SetArrowRotation();
				}
				else if(i > 1){
					//Use second finger to move
					var touch2 = Input.GetTouch(1);
					Vector2 touchLocation2 = touch2.position;
					
					// Outside aiming mode a second finger still moves the aim point, but the arrow
					// is not re-aimed here.
					if(touch2.phase == TouchPhase.Began) {
						lastTouchPosition[1] = touchLocation2;
					}
					
					touchPosition.x += (touchLocation2.x - lastTouchPosition[1].x) * 0.7f;
					touchPosition.y += (touchLocation2.y - lastTouchPosition[1].y) * 0.3f;
					
					lastTouchPosition[1] = touchLocation2;
				}
				
				lastTouchPosition[0] = touchLocation;
			}
			else {
				// Began, Ended and Canceled phases land here, so the arrow script sees no draw on
				// those steps.
				isShooting = false;
			}
			
			if(touch.phase == TouchPhase.Ended) {
				FireArrow();
			}
		}
		
		ourArrowScript.isShooting = isShooting;
		
	}
	
	public void CreateNewArrow() {
		// Any unfired arrow is destroyed first, so a type switch leaves only one arrow.
		if(ourArrow) {
			Destroy(ourArrow);
			ourArrow = null;
		}
		

		ourArrow = (GameObject)Instantiate(arrowPrefabs[arrowTypeIndex], transform.position, transform.rotation);

		ourArrowScript = ourArrow.GetComponent<ArrowScript>();

		ourArrowScript.BowBonusVector(bonusVector);
		ourArrowScript.canAimWithMouseDown = true;
		SetArrowRotation();
	}
	
	void FireArrow() {

		// Stops the draw sound started on touch begin.
		audio.Stop();
		
		if(!GameControlScript.isEffectMuted) {
			// Volume follows the pull, so a half-power shot plays at 0.5.
			AudioSource.PlayClipAtPoint(arrowSound, transform.position, arrowVolume);
			AudioSource.PlayClipAtPoint(arrowWhoosh, transform.position, arrowVolume);
		}
		
		ourArrowScript.ShootArrow(arrowPower);

		if(arrowTypeIndex > 0) {
			GameControlScript.specialArrows[arrowTypeIndex - 1]--;
		}
		// Clearing the reference makes FixedUpdate return early until a new arrow exists.
		ourArrow = null;
		
		quiverScript.RemoveArrow();

		isShooting = false;

		
		// An emptied special type rolls on to the next type with arrows, or to the plain arrow.
		if(arrowTypeIndex > 0 && GameControlScript.specialArrows[arrowTypeIndex - 1] < 1) {
			IncrementArrowTypeIndex();
		}
		
		changeInPosition = 0;
		
		powerMaxed = false;
		
		aiming[0] = false;
		aiming[1] = false;
		aimCounter[0] = 0;
		aimCounter[1] = 0;
		
		arrowPower = 0;
		
	}

	void SetArrowRotation() {

		// Casts up to 200 units against enemyColliderLayerMask through the aim point; on a miss
		// the arrow points at the spot 50 units along the ray.
		Ray pointer = Camera.main.ScreenPointToRay(touchPosition);

		if (Physics.Raycast(pointer, out hit, 200, enemyColliderLayerMask.value))
		{
			ourArrow.transform.LookAt(hit.point);
		}
		else
		{
			ourArrow.transform.LookAt(pointer.GetPoint(50));
		}

		// The roll comes after LookAt because LookAt replaces the whole rotation.
		ourArrow.transform.Rotate(0,0,90,Space.Self);
	}
	
	#region Ammo Switching
	
	public void SwitchArrowTo(int arrowToSwitchTo, bool forceSwitch) {
		if(arrowToSwitchTo != arrowTypeIndex) {
			// The plain arrow is always allowed, and a special type needs a count above 0 unless
			// forced. Picking the current type does nothing, so the loaded arrow is kept.
			if(arrowToSwitchTo == 0 || forceSwitch == true || GameControlScript.specialArrows[arrowToSwitchTo - 1] > 0) {
				arrowTypeIndex = arrowToSwitchTo;
				CreateNewArrow();
			}
		}
	}
	
	void IncrementArrowTypeIndex() {
		arrowTypeIndex++;
		// Wraps past the last prefab to 0. Empty special types are skipped by recursing, and index
		// 0 always creates an arrow, so the walk stops there at the latest. With counts {0, 2, 0},
		// stepping from 0 skips 1 and loads 2.
		if(arrowTypeIndex == arrowPrefabs.Length) {
			arrowTypeIndex = 0;
		}

		if(arrowTypeIndex > 0) {
			if(GameControlScript.specialArrows[arrowTypeIndex - 1] < 1) {
				IncrementArrowTypeIndex();
			}
			else {
				CreateNewArrow();
			}
		}
		else {
			CreateNewArrow();
		}
	}
	
	void DecrementArrowTypeIndex() {
		arrowTypeIndex--;
		if(arrowTypeIndex < 0) {
			// The same walk runs downward: 0 wraps to the last prefab, and empty special types are
			// skipped until one with arrows, or 0.
			arrowTypeIndex = arrowPrefabs.Length - 1;
		}

		if(arrowTypeIndex > 0) {
			if(GameControlScript.specialArrows[arrowTypeIndex - 1] < 1) {
				DecrementArrowTypeIndex();
			}
			else {
				CreateNewArrow();
			}
		}
		else {
			CreateNewArrow();
		}
	}

	#endregion

	public void SetTapShot(bool isTapShot) {
		tapShot = isTapShot;
	}
}
