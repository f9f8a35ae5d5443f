/*
 * Scrolls the camera sideways. It starts with a 177-unit pan at 100 units per second, then
 * keyboard input or on-screen touch buttons drive a velocity. On mobile, OnGUI draws the buttons
 * and sets mobileMovement, which Update reads on the next frame.
 */
using UnityEngine;

public class EndlessCameraScript : MonoBehaviour {

	private float distanceToPan;
	public float movementVelocity;

	public Texture2D scrollButtonLeft;
	public Texture2D scrollButtonRight;
	
	private float mobileMovement;

	private readonly float movementAcceleration = 10;
	private readonly float movementDeceleration = 100;

	private float moveDirection;
	// Use this for initialization
	void Start () {
		PanEffect();

		// Restores normal time in case the scene opens with the game clock stopped.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!GameControlScript.isMobile) {
			moveDirection = Input.GetAxis("Horizontal");
		}
		else {
			moveDirection = mobileMovement;
		}

		// The pan runs until distanceToPan climbs from -177 back to 0.
		if(distanceToPan < 0) {
			float tempPanSpeed = 100 * Time.deltaTime;
			Camera.mainCamera.transform.position += Camera.mainCamera.transform.right * tempPanSpeed;
			distanceToPan += tempPanSpeed;
		}

		// Positive input is allowed only while x is above 33, and negative input only while it is
		// below 210.
		if(moveDirection > 0 && Camera.mainCamera.transform.position.x > 33 ||
			Camera.mainCamera.transform.position.x < 210 && moveDirection < 0) {

			movementVelocity += movementAcceleration * Time.deltaTime * moveDirection;

			// Motion starts at a speed of at least 10 in the input's direction.
			if(movementVelocity < movementAcceleration && moveDirection > 0) {
				movementVelocity = movementAcceleration;
			}
			else if(movementVelocity > -movementAcceleration && moveDirection < 0) {
				movementVelocity = -movementAcceleration;
			}
		}

		else {
			// Without input, any speed above 1 stops at once; smaller speeds bleed off at 100 per
			// second.
			if(Mathf.Abs(movementVelocity) > 1) {
				movementVelocity = 0;
			}

			if(movementVelocity > 0) {
				movementVelocity -= movementDeceleration * Time.deltaTime;
			}
			else if(movementVelocity < 0) {
				movementVelocity += movementDeceleration * Time.deltaTime;
			}
		}

		Camera.mainCamera.transform.position += Camera.mainCamera.transform.right * movementVelocity * Time.deltaTime;

	}

	void PanEffect() {
		//This camera pans 177 units sideways
		distanceToPan = -177;
	}

	void OnGUI () {

		if(!GameControlScript.isMobile) {
			return;
		}

		Vector2 screenPosLeft = new Vector2(Screen.width * 0.01f, Screen.height * 0.40f);
		Vector2 screenPosRIght = new Vector2(Screen.width * 0.95f, Screen.height * 0.40f);

		GUI.DrawTexture(new Rect(screenPosLeft.x, screenPosLeft.y + Screen.height * 0.1f,
							Screen.width * 0.05f, Screen.height * 0.1f), scrollButtonLeft);
		GUI.DrawTexture(new Rect(screenPosRIght.x, screenPosRIght.y + Screen.height  * 0.1f,
							Screen.width * 0.05f, Screen.height * 0.1f), scrollButtonRight);

		int i = Input.touchCount;

		int pressed = 0;

		if(i > 0) {
			for( int j = 0; j < i; j++) {
				Touch touch = Input.GetTouch(j);

				if(touch.phase == TouchPhase.Began) {
					// A touch counts when it lies within 6% of screen width of a button's anchor
					// point, so 60 pixels on a 1000-pixel-wide screen. A Began touch sets the
					// direction, and held touches only keep it alive.
					if(Vector2.Distance(touch.position, screenPosLeft) < Screen.width * 0.06) {
						//LEFT SIDE
						mobileMovement = -1f;
						pressed++;
					}
					else if(Vector2.Distance(touch.position, screenPosRIght) < Screen.width * 0.06) {
						//RIGHT SIDE
						mobileMovement = 1f;
						pressed++;

					}
				}
				if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
					if(Vector2.Distance(touch.position, screenPosLeft) < Screen.width * 0.06) {
						//LEFT SIDE
						pressed++;

					}
					else if(Vector2.Distance(touch.position, screenPosRIght) < Screen.width * 0.06) {
						//RIGHT SIDE
						pressed++;
					}
				}
			}
		}

		// With no touch on either button, movement stops.
		if(pressed == 0) {
			mobileMovement = 0;
		}
	}
}
