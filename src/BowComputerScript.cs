using UnityEngine;

/// <summary>
/// Desktop bow. It holds the ready arrow, builds power while Fire1 is held, shoots on release and
/// switches arrow types.
/// </summary>
public class BowComputerScript : MonoBehaviour 
{
	public GameObject[] arrowPrefabs = new GameObject[4];
	public Vector3 bonusVector;
	public Vector3 bonusEulerVector;
	public GameObject ourArrow;
	
	public AudioClip arrowSound;
	public AudioClip arrowWhooshAudio;
	
	public bool isShooting;
	
	private ZoomCameraScript zoomCameraScript;
	private ArrowScript ourArrowScript;
	
	private float maxPower = 7000.0f;
	private float powerMultiplier = 6000.0f;
	
	private float arrowPower = 0.0f;
	private float startTime = 0.0f, endTime = 0.0f;
	
	private float arrowVolume;
	
	private float bonusVectorInitialZ;
	
	private readonly float SCROLL_TIME_INTERVAL = 0.2f;
	private float lastScrollTime;
	
	/// <summary>
	/// Index 0 is the unlimited default; index i above 0 spends specialArrows[i - 1].
	/// </summary>
	private int arrowTypeIndex;
	
	private QuiverScript quiverScript;
	
	private bool isShiftDown;	// This is to lessen clutter
	
	private AbilityControllerScript abilitiesScript;
	
	// Use this for initialization
	void Start () 
	{
		// Overrides any value set in the inspector.
		bonusVector = new Vector3(0.0f, 0.0f, 5.0f);
		bonusEulerVector = new Vector3(0.0f, 330.0f, 90.0f);
		
		// Create arrow that is ready to fire
		CreateNewArrow();
		
		quiverScript = GameObject.Find("Quiver").GetComponent<QuiverScript>();
		zoomCameraScript = GameObject.Find("ZoomCamera").GetComponent<ZoomCameraScript>();
		
		if (GameObject.Find("AbilityControl")) {
			abilitiesScript = GameObject.Find("AbilityControl").GetComponent<AbilityControllerScript>();
		}
	}
	
	void Update()
	{
		if (GameControlScript.isPaused) {
			return;
		}
	
		// Pushed every frame so the ammo bar highlights the current type.
		AmmoDisplayScript.arrowTypeIndex = arrowTypeIndex;
	
		// Start the clock on how long the player has been holding the left mouse button
		// to determine the power of the arrow's shot
		if (Input.GetButtonDown("Fire1")) {	
			if (!GameControlScript.isEffectMuted) {
				audio.Play();
			}
			
			isShooting = true;
			startTime = Time.time;
		} 

		// If we have an arrow ready and time isn't stopped
		if (ourArrow && Time.timeScale != 0) {
			// Position bow to be camera's position plus an offset, rotated by the camera's rotation
			transform.position = Camera.mainCamera.transform.position + (Camera.mainCamera.transform.rotation * bonusVector);
			
			// Set bow's rotation
			transform.rotation = ourArrow.transform.rotation;
	
	
			// Number keys 1 to 4 select indices 0 to 3.
			for (int i = 1; i < 5; i++) {
				if (Input.GetKeyDown(i.ToString())) {
					SwitchArrowTo(i - 1, false);
				}
			}
		
		
			// Cycle through our arrow types
			if (Input.GetButtonDown("Change Weapon")) {
				if (isShiftDown) {
					DecrementArrowTypeIndex();
				} else {
					IncrementArrowTypeIndex();
				}
			}
			
			if (Mathf.Abs(Input.GetAxis("Mouse ScrollWheel")) > 0.1f) {
				// Scrolling switches at most once every 0.2 s.
				if ((Time.time - lastScrollTime) > SCROLL_TIME_INTERVAL) {
					lastScrollTime = Time.time;
					if (Input.GetAxis("Mouse ScrollWheel") > 0) {
						IncrementArrowTypeIndex();
					} else {
						DecrementArrowTypeIndex();
					}
				}
			}
		
			// Set our arrow's rotation
			SetArrowRotation();
		
			// Keep adding power to the arrow if we're holding down the button
			if (Input.GetButton("Fire1")) {
				endTime = Time.time;
				
				// diff is the current amount of seconds the left mouse button has been pressed
				float diff = endTime - startTime;
				
				float multiplier = 1;
				if (abilitiesScript) {
					multiplier = abilitiesScript.pullBackDistanceAdjuster;
				}
				if (GameControlScript.isOnMainMenu) {
					// On the main menu the multiplier is fixed at 10, overriding any ability
					// value.
					multiplier = 10;
				}
				ourArrowScript.powerAdjuster = multiplier;
				
				powerMultiplier = 6000 * multiplier;
				
				// Full power comes after 7000 / 6000 ≈ 1.17 s for any multiplier. With 2, power
				// rises at 12000/s and caps at 14000, matching the arrow's pullback limit.
				maxPower = 7000 * multiplier; // max amount of seconds pressed should be (maxPower / powerMultiplier)
				
				// Every frame, the power is equal to the amount of seconds the left mouse has been 
				// pressed multiplied by a constant
				arrowPower = powerMultiplier * diff;
				
				// Make sure the power is within bounds [0, maxPower]
				if (arrowPower > maxPower) {
					arrowPower = maxPower;
				} else if (arrowPower < 0) {
					arrowPower = 0;
				}
				
				// Power as a percentage of the maximum
				float arrowPowerPercent = arrowPower / maxPower;
				
				// Visual indicator (text) to let player know how powerful the shot is
				zoomCameraScript.SetHUDColor(arrowPowerPercent);
				
				// Keep updating arrow's bonus vector with the constant player bow's bonus vector
				ourArrowScript.BowBonusVector(bonusVector);
				
				// Keep updating volume
				arrowVolume = arrowPowerPercent;
			} else {
				isShooting = false;
			}
		
			// Once the player lets go of the mouse, shoot the arrow with the default forward vector
			if (Input.GetButtonUp("Fire1")) {
				// Stops the charging sound started on button down.
				audio.Stop();
				if (!GameControlScript.isEffectMuted) {
					AudioSource.PlayClipAtPoint(arrowSound, transform.position, arrowVolume);
					AudioSource.PlayClipAtPoint(arrowWhooshAudio, transform.position, arrowVolume);
				}
				
				// Shoot our arrow
				ourArrowScript.ShootArrow(arrowPower);
				
				// Don't let any non-default arrows to be infinite
				if (arrowTypeIndex > 0 && !GameControlScript.isOnTutorial) {
					// Shots in the tutorial cost no ammo.
					GameControlScript.specialArrows[arrowTypeIndex - 1]--;
				}

				// There is no more arrow attached to our bow, so we must set our
				// reference to point to null.
				ourArrow = null;
				
				// Let the quiver know an arrow was used
				quiverScript.RemoveArrow();
				
				// Set boolean
				isShooting = false;
				
				// If we ran out of arrows, switch to the next available type
				if (arrowTypeIndex > 0 && GameControlScript.specialArrows[arrowTypeIndex - 1] < 1) {
					// When a special type runs out, the next owned type is loaded.
					IncrementArrowTypeIndex();
				}
			}
			
			ourArrowScript.isShooting = isShooting;
		}
	}
	
	// Creates and places our next arrow to be ready to fire
	public void CreateNewArrow()
	{
		// Destroy current arrow
		if (ourArrow) {
			// The held arrow is always replaced, even when the type is unchanged.
			Destroy(ourArrow);
			ourArrow = null;
		}	
	
		// Initiate a new arrow
		ourArrow = (GameObject)Instantiate(
			arrowPrefabs[arrowTypeIndex],
			transform.position, 
			Quaternion.identity
		);
		
		// Keep track of the arrow's script object
		ourArrowScript = ourArrow.GetComponent<ArrowScript>();
		
		// Set bonus vector to match the bow
		ourArrowScript.BowBonusVector(bonusVector);
		
		// We can aim with the mouse button is held down
		ourArrowScript.canAimWithMouseDown = true;
		
		// Point the arrow in the direction of our crosshair
		SetArrowRotation();
	}
	
	// Our bow and arrow become a one (in terms of rotation)
	private void SetArrowRotation()
	{
		// Make ray from camera to whereever the mouse is pointing
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// Set arrow to point at that direction 50f away from the player's camera
		ourArrow.transform.LookAt(ray.GetPoint(50f));
		
		// Rotate 90 degrees because of artwork
		ourArrow.transform.Rotate(0.0f, 0.0f, 90.0f, Space.Self);
	}
	
	void OnGUI()
	{
		Event e = Event.current;
		
		// Shift is read here because Event.current is only set during OnGUI.
		if(e.shift) {
			isShiftDown = true;
		} else {
			isShiftDown = false;
		}
	}
	
	/// <summary>
	/// Recursion skips empty special types. It always ends because index 0 is always accepted.
	/// </summary>
	private void IncrementArrowTypeIndex()
	{
		arrowTypeIndex += 1;
		
		// Wraps at arrowPrefabs.Length, so specialArrows needs at least Length - 1 entries.
		if (arrowTypeIndex == arrowPrefabs.Length) {
			arrowTypeIndex = 0;
		}
		
		if (arrowTypeIndex > 0) { // Special arrow
			if (GameControlScript.specialArrows[arrowTypeIndex - 1] < 1) {
				IncrementArrowTypeIndex();
			} else {
				CreateNewArrow();
			}
		} else {
			CreateNewArrow();
		}
	}
	
	private void DecrementArrowTypeIndex()
	{
		arrowTypeIndex -= 1;
		
		if (arrowTypeIndex < 0) {
			arrowTypeIndex = arrowPrefabs.Length - 1;
		}
		
		if (arrowTypeIndex > 0) { // Special arrow
			if (GameControlScript.specialArrows[arrowTypeIndex - 1] < 1) {
				DecrementArrowTypeIndex();
			} else {
				CreateNewArrow();
			}
		} else {
			CreateNewArrow();
		}
	}
	
	// force switch allows the player to select an arrow, even if none of that special type remain
	public void SwitchArrowTo(int arrowToSwitchTo, bool forceSwitch)
	{
		if (arrowToSwitchTo != arrowTypeIndex) {
			// forceSwitch ignores ammo. Picking the current type does nothing, so the held arrow
			// is kept.
			if ( arrowToSwitchTo == 0 ||
				(forceSwitch || GameControlScript.specialArrows[arrowToSwitchTo - 1] > 0)) {
			
				arrowTypeIndex = arrowToSwitchTo;
				CreateNewArrow();
			}
		}
	}
}
