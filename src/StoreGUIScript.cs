using UnityEngine;

/// <summary>
/// IMGUI store drawn in a fixed 1000 x 625 design space and scaled to the real screen.
/// </summary>
public class StoreGUIScript : MonoBehaviour {
	/// <summary>
	/// Indexed [tab, r, c]. In OnGUI, r sets the horizontal slot and c the vertical one, so each
	/// tab shows 3 x 2 items and c = 2 is never read.
	/// </summary>
	private GameObject[,,]weaponButtons = new GameObject[3,3,3];
	public Font agentOrange; //the arcade font
	
	/// <summary>
	/// w and h are screen-to-design ratios; e.g. 1920 x 1080 gives w 1.92 and h 1.728.
	/// </summary>
	private readonly float ourXSize = 1000; 
	private readonly float ourYSize = 625;
	private float w;
	private float h;
	private float screenX;
	private float screenY;
	private int tab; //what tab we are on
	/// <summary>
	/// One flag per tab, so each item's Start runs once, the first time its tab is drawn.
	/// </summary>
	private bool[] hasStartedPage = new bool[3];
	
	//Store Objects
	public AudioClip chaChingAudio;
	public GameObject fireArrowsButton;
	public GameObject iceArrowsButton;
	public GameObject lightningArrowsButton;
	public GameObject fireArrowsUpgradeButton;
	public GameObject iceArrowsUpgradeButton;
	public GameObject lightningArrowsUpgradeButton;
	public GameObject fortifyWallsButton;
	public GameObject regenerateWallsButton;
	public GameObject spikesButton;
	public GameObject explosiveBarrelButton;
	public GameObject glueTrapButton;
	public GameObject moneyGeneratorButton;
	public GameObject slowTimeButton;
	public GameObject vortexButton;
	public GameObject confusionButton;
	public GameObject bombButton;
	public GameObject doorReviveButton;
	public GameObject rapidFireButton;
	
	
//Tab Measurements
	private readonly float firstTabX = 10;
	private float tabWidth = 240;
	private float tabHeight = 40;
	
	// Use this for initialization
	void Start () {
		Rescale(); //set the scale variables
		
		//Create the store by page columns and rows
		weaponButtons[0,0,0] = fireArrowsButton;
		weaponButtons[0,1,0] = iceArrowsButton;
		weaponButtons[0,2,0] = lightningArrowsButton;
		weaponButtons[0,0,1] = fireArrowsUpgradeButton;
		weaponButtons[0,1,1] = iceArrowsUpgradeButton;
		weaponButtons[0,2,1] = lightningArrowsUpgradeButton;
		weaponButtons[1,0,0] = fortifyWallsButton;
		weaponButtons[1,1,0] = regenerateWallsButton;
		weaponButtons[1,2,0] = spikesButton;
		weaponButtons[1,0,1] = explosiveBarrelButton;
		weaponButtons[1,1,1] = glueTrapButton;				
		weaponButtons[1,2,1] = moneyGeneratorButton;		
		weaponButtons[2,0,0] = slowTimeButton;		
		weaponButtons[2,1,0] = vortexButton;		
		weaponButtons[2,2,0] = confusionButton;		
		weaponButtons[2,0,1] = bombButton;	
		weaponButtons[2,1,1] = doorReviveButton;		
		weaponButtons[2,2,1] = rapidFireButton;		
	}
	
	// Update is called once per frame
	void Update () {
		//rescale if changed
		if(screenX != Screen.width || screenY != Screen.height)
			Rescale();
	}
	void OnGUI()
	{
		GUIStyle backgroundBox = new GUIStyle();
		backgroundBox.normal.background = GameControlScript.backgroundBoxTexture;
		GUIStyle textStyle = new GUIStyle();
		
		//------------------
		//Background Box
	//---------------------------	 
		textStyle.font = agentOrange;
		// Font sizes scale with h only, so text follows the screen height.
		textStyle.fontSize = (int)(30*h);
		textStyle.normal.textColor = Color.yellow;
		textStyle.alignment = TextAnchor.UpperCenter;
		textStyle.contentOffset = new Vector2(0,5);
		
		Rect backgroundBoxRec = new Rect(10*w,50*h,750*w,550*h);
		GUI.Box(backgroundBoxRec,new GUIContent(""),backgroundBox);
		GUI.Label(backgroundBoxRec, new GUIContent("You have " + string.Format("{0:n0}",GameControlScript.coins)+" coins."),textStyle);
		
		
		//----------------
		//Tab Buttons
	//-----------------------------	
		GUIStyle buttonStyle = new GUIStyle(GUI.skin.GetStyle("Button")); //same base as a unity UI button
		buttonStyle.font = agentOrange;
		buttonStyle.fontSize = (int)(20*h);
		buttonStyle.normal.textColor = new Color(1,1,1,1);
		
		//Makes a button, and if clicked sets the tab to 0
        if (GUI.Button (new Rect (firstTabX*w, 10*h, tabWidth*w, tabHeight*h), new GUIContent("Weapons"), buttonStyle)) 
		 	tab = 0;
		
		// Each tab starts tabWidth further right than the one before.
		if (GUI.Button (new Rect ((firstTabX+tabWidth)*w, 10*h, tabWidth*w, tabHeight*h), new GUIContent("Defenses"), buttonStyle)) 
		 	tab = 1;
		 
		if (GUI.Button (new Rect ((firstTabX+tabWidth+tabWidth)*w, 10*h, tabWidth*w, tabHeight*h), new GUIContent("Abilities"), buttonStyle)) 
		 	tab = 2;
		
		// GUI.backgroundColor tints every control drawn after it, so it is set to red for the X
		// and then reset to grey for the item buttons.
		GUI.backgroundColor = Color.red;
		 if(GUI.Button(new Rect(730*w, 10*h, 30*w, 40*h),new GUIContent("X"),buttonStyle)) //X button
		 {
			GameControlScript.OnStore(); //leave store
		 }
		 
		 GUI.backgroundColor = new Color(127f/255f,127f/255f,127f/255f);
		 
		 //------------------------------------
		//Display Weapon Buttons
	//----------------------------------------------------
		for(int r = 0; r < 3;r++) //runs through all the rows
		{
			for(int c =0; c< 2; c++) //runs through all the columns
			{
			GameObject temp = weaponButtons[tab,r,c]; //finds the button in the stash
				// Empty slots are skipped and leave a gap.
				if(temp == null)
					continue;
				StoreItemScript tempStore = temp.GetComponent<StoreItemScript>(); 
				// The item's Start is run before its texture or index is read, so its level is
				// taken from GameControlScript when the tab first opens.
				if(!hasStartedPage[tab])
					tempStore.StartMyChild(); //gets info from scripts attached to the button
			
				Texture buttonTexture = tempStore.GetTexture(); //gets the button texture
				
				// Design-space rect; e.g. r = 1, c = 1 gives (285, 350, 200, 230) before scaling.
				Rect buttonRect = new Rect((35+250*r)*w,h*(100+250*c),200*w,230*h); //rect of the button
				
				GUIStyle buttonStyle2 = new GUIStyle();
				buttonStyle2.font = agentOrange;
				
				
				if(GUI.Button(buttonRect,new GUIContent(buttonTexture))) 
				{
					tempStore.Purchase(); //if they are able to buy it, do so
				}
				
				string text = tempStore.GetExtraText(); //get the text associated with the button
				
				buttonStyle2.fontSize = (int)(25*h);
				buttonStyle2.normal.textColor = Color.white;
				buttonStyle2.alignment = TextAnchor.LowerCenter;
				buttonStyle2.contentOffset = new Vector2(0,0);
				
				GUI.Label(buttonRect,new GUIContent(text),buttonStyle2); //display the extra text
				
				text = tempStore.GetCostText(); //get how much it costs
				
				buttonStyle2.normal.textColor = Color.yellow;
				// Long cost labels drop from 25 to 22 scaled size; "Cost: 1,000" is already 11
				// characters.
				if(text.Length > 9)
					buttonStyle2.fontSize = (int)(22*h); //rescale the text - some longer strings need a smaller font
				
				
				buttonStyle2.alignment = TextAnchor.UpperCenter;
				buttonStyle2.contentOffset = new Vector2(0,10*h);
				
				GUI.Label(buttonRect,new GUIContent(text),buttonStyle2); //draw the text
			}
		}
		
		// Set after the loop so every item on the tab is started in the same pass.
		hasStartedPage[tab] = true;
	}
	//----------------------------------------------
	//Rescale the percentages when screen size changes
	//----------------------------------
	private void Rescale()
	{
		screenX = Screen.width;
		screenY = Screen.height;
		w = screenX/ourXSize;
		h = screenY/ourYSize;
	}
}
