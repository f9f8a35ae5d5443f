using UnityEngine;

/// <summary>
/// A scope camera drawn as a small window around the pointer's screen position. It shows only while
/// shooting at an enemy during play or the tutorial.
/// </summary>
public class ZoomCameraScript : MonoBehaviour {
	private GameObject cameraPositionObject;
	private GameObject hudDisplay;
	private BowComputerScript bowComputerScript;
	private BowMobileScript bowMobileScript;
	private MeshRenderer planeRenderer;
	private Transform pointerTransform;
	private Rect normalizedViewPortRect;
	private Vector2 pointerScreenPosition;
	/// <summary>
	/// Static, so every instance reads the same flag.
	/// </summary>
	[HideInInspector]public static bool isOnEnemy;
	private float cameraWidth;
	private float cameraHeight;	
	
	// Use this for initialization
//-------------------------------------
	void Start () {
		DontDestroyOnLoad(gameObject);
		pointerTransform = GameObject.Find("Pointer").transform;
		bowComputerScript = GameObject.Find("Bow").GetComponent<BowComputerScript>();
		bowMobileScript = GameObject.Find("Bow").GetComponent<BowMobileScript>();
		planeRenderer = GetComponentInChildren<MeshRenderer>();
		cameraPositionObject = GameObject.Find("CameraPosition");
		hudDisplay = GameObject.Find("HUD");
	}
	//--------------------------------
	// Update is called once per frame
	//--------------------------------
	void Update () {
		//If we are not using the scope, or are not on an enemy - or not shooting - don't use
		if(!GameControlScript.scopeEnabled || !isOnEnemy || (GameControlScript.isOnMainMenu && !GameControlScript.isOnTutorial) || (bowComputerScript && !bowComputerScript.isShooting) || (bowMobileScript && !bowMobileScript.isShooting))
			{
			// The camera and its plane are always switched together so neither shows alone.
			camera.enabled = false;
			planeRenderer.enabled = false;
			return;
		}
		else
			{
			camera.enabled = true;
			planeRenderer.enabled = true;
		}
		
		// Base sizes as screen fractions. The larger side in pixels is shrunk to match the
		// smaller, so the window ends up square.
		cameraWidth = 0.15625f; //for aspect ratio 1.6 (16/10)
		cameraHeight = 0.3311f;
		
		//given the screen width, calculate the aspect ratio and adjust accordingly
		if(cameraWidth*Screen.width>cameraHeight*Screen.height)
			cameraWidth = cameraHeight*Screen.height/Screen.width;
		 
		// E.g. on 1920 x 1080 the width is 300 px and the height 357.6 px, so the height becomes
		// 300/1080 = 0.278.
		if(cameraWidth*Screen.width<cameraHeight*Screen.height)
			cameraHeight = cameraWidth*Screen.width/Screen.height;
		
		
		cameraPositionObject.transform.LookAt(pointerTransform.position); //camera always looks at the pointer
		transform.rotation = cameraPositionObject.transform.rotation; //we want the placement of the camera on screen to be the same as the pointer relative to player
		
		//We want the placement of the camera widnow to be the same as the pointer's
		pointerScreenPosition = Camera.mainCamera.WorldToViewportPoint(pointerTransform.position);
		// Centred on the pointer in viewport units, where 0 to 1 covers the screen.
		normalizedViewPortRect = new Rect((pointerScreenPosition.x-cameraWidth/2),(pointerScreenPosition.y-cameraHeight/2),cameraWidth,cameraHeight);
		
		//if the camera will be off screen, then dont show it (using the normalized rect values)
		bool tooClose = false;
		// If any edge falls outside 0 to 1, the scope is hidden for this frame instead of being
		// drawn shifted.
		if(normalizedViewPortRect.x < 0)
			{
			normalizedViewPortRect.x = 0;
			tooClose = true;
		}
		if(normalizedViewPortRect.y < 0)
			{
			normalizedViewPortRect.y = 0;
			tooClose = true;
		}
		if(normalizedViewPortRect.x + normalizedViewPortRect.width > 1)
			{
			normalizedViewPortRect.x = 0.99f- normalizedViewPortRect.width;
			tooClose = true;
		}
		if(normalizedViewPortRect.y + normalizedViewPortRect.height > 1)
			{
			normalizedViewPortRect.y = 0.99f- normalizedViewPortRect.height;
			tooClose = true;
		}
		if(tooClose)
			{
			camera.enabled = false;
			planeRenderer.enabled = false;
			return;
		}
		
		// Placed 4 units back from the pointer along the view direction copied from
		// CameraPosition.
		transform.position = pointerTransform.position + transform.forward*-4; //say we are always 4 units away (smaller is less accurate but more zoomed in - larger is the opposite)
		
		camera.rect = normalizedViewPortRect; //set the position of the camera
	}
	//--------------
	//Let the camera know where the power level is - so it can change whithin a scale
	//--------------
	public void SetHUDColor(float powerPercentage)
	{
		// Red rises and green falls with power; e.g. 0.5 gives (1, 1, 0), yellow, and 1 gives (2,
		// 0, 0), red.
		float red = powerPercentage*2;
		//the HUD will be from red to yellow - based on how powerful the bow is
		hudDisplay.renderer.material.color = new Color(red,2-red,0);
	}
}
