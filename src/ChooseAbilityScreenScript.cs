/*
 * Shows the ability selection panel while GameControlScript.isOnAbilitySelect is set. It lays out
 * every ability whose upgrade level is above 0 and lets the player fill the two slots in
 * AbilityDisplayScript.equippedAbility. Picks alternate between slot 0 and slot 1, and empty slots
 * fill on their own with the first unequipped abilities drawn. Continue or the C key clears the
 * flag; Store calls GameControlScript.OnStore.
 */
using UnityEngine;

public class ChooseAbilityScreenScript : MonoBehaviour {

	public Font agentOrange;
	private AbilityDisplayScript abilityDisplay;
	private Texture2D[] abilityIcons;
	private Texture2D backgroundBoxTexture;
	/// <summary>
	/// Slot the next pick goes into; it cycles 0, 1, 0, so a third pick replaces whichever slot is
	/// next.
	/// </summary>
	private int abilitySlot;
	private int[] abilityLevels = new int[6];
	// Use this for initialization
	void Start () {
		CreateBoxBackgroundTexture();
		abilityDisplay = GameObject.Find("AbilityControl").GetComponent<AbilityDisplayScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		if(!GameControlScript.isOnAbilitySelect){
			return;
		}
		
		GUIStyle boxStyle = new GUIStyle();
		boxStyle.font = agentOrange;
		boxStyle.fontSize = Screen.width/40;
		boxStyle.normal.textColor = Color.white;
		boxStyle.contentOffset = new Vector2(0,15);
		boxStyle.alignment = TextAnchor.UpperCenter;
		boxStyle.normal.background = backgroundBoxTexture;
		
		GUIStyle boxStyle2 = new GUIStyle();
		boxStyle2.font = agentOrange;
		boxStyle2.fontSize = Screen.width/48;
		boxStyle2.normal.textColor = Color.white;
		boxStyle2.contentOffset = new Vector2(10,10);
		
		// Levels are reread every frame, so changes to the upgrade levels show at once.
		abilityLevels[0] = GameControlScript.slowTimeIndex;
		abilityLevels[1] = GameControlScript.vortexIndex;
		abilityLevels[2] = GameControlScript.confusionIndex;
		abilityLevels[3] = GameControlScript.bombIndex;
		abilityLevels[4] = GameControlScript.wallReviveIndex;
		abilityLevels[5] = GameControlScript.rapidFireIndex;
		
		Rect screenDisplayRect = new Rect(Screen.width/4, Screen.height/4, Screen.width/2, Screen.height/2f);
		GUI.Box(screenDisplayRect, new GUIContent("Choose your abilities"),boxStyle);
		// Counts only owned abilities, so the grid has no gaps: the j-th owned ability sits in
		// column j%3 and row j/3, and the fourth goes to column 0 of the second row.
		int j = 0;
		
		for(int x = 0; x < 6; x++){
			float xPos = Screen.width * 0.27f;
			float yPos = Screen.height * 0.33f;
			if(abilityLevels[x] > 0){
				
				Rect abilityButtonRect = new Rect(xPos + ((j%3)*Screen.width/6),yPos + ((j/3)*Screen.height/6),Screen.width/8,Screen.height/8);
				
				if(abilityDisplay.equippedAbility[0] == x || abilityDisplay.equippedAbility[1] == x){
					GUI.backgroundColor = Color.green;
				}else{
					GUI.backgroundColor = Color.white;
				}
				
				if(GUI.Button(abilityButtonRect, abilityDisplay.icons[x])){
					// Clicking an ability that is already equipped does nothing.
					if(abilityDisplay.equippedAbility[0] != x && abilityDisplay.equippedAbility[1] != x){
						abilityDisplay.equippedAbility[abilitySlot] = x;
						abilitySlot += 1;
						if(abilitySlot > 1){
							abilitySlot = 0;
						}
					}
				}
				
				// While the current slot is empty, the first unequipped owned ability drawn takes
				// it, so two owned abilities end up equipped without any clicks.
				if(abilityDisplay.equippedAbility[abilitySlot] == -1 && abilityDisplay.equippedAbility[0]!= x && abilityDisplay.equippedAbility[1] !=x){
					abilityDisplay.equippedAbility[abilitySlot] = x;
					abilitySlot += 1;
					if(abilitySlot > 1){
						abilitySlot = 0;
					}
				}
				if(abilityDisplay.equippedAbility[0] == x){
					GUI.Box(abilityButtonRect, new GUIContent("1"),boxStyle2);
				}else if(abilityDisplay.equippedAbility[1] == x){
					GUI.Box(abilityButtonRect, new GUIContent("2"),boxStyle2);
				}
				j++;
			}
		}
		
		
		// GetStyle returns the skin's own Button style, so these settings stay on it for later
		// buttons drawn with that skin.
		boxStyle = GUI.skin.GetStyle("Button");
		boxStyle.font = agentOrange;
		boxStyle.fontSize = Screen.width/46;
		boxStyle.normal.textColor = Color.white;
		boxStyle.contentOffset = new Vector2(0,0);
		boxStyle.alignment = TextAnchor.MiddleCenter;
		
		GUI.backgroundColor = Color.grey;
		Rect continueButtonRect = new Rect(Screen.width/3.3f,Screen.height/1.53f,Screen.width/6, Screen.height/13);
		if(GUI.Button(continueButtonRect,new GUIContent("Continue"), boxStyle)|| Input.GetKeyDown("c")){
			GameControlScript.isOnAbilitySelect = false;
		}
		Rect storeButtonRect = new Rect(Screen.width/1.9f,Screen.height/1.53f,Screen.width/6, Screen.height/13);
		if(GUI.Button(storeButtonRect,new GUIContent("Store"), boxStyle)){
			GameControlScript.OnStore();
		}
	}
	
	
	/// <summary>
	/// Builds a one-pixel, nearly opaque dark grey texture for the panel background; Apply uploads
	/// the pixel that was set.
	/// </summary>
	private void CreateBoxBackgroundTexture()
	{
		backgroundBoxTexture = new Texture2D(1, 1); 
		
		for (int y = 0; y < backgroundBoxTexture.height; ++y)
		{
			for (int x = 0; x < backgroundBoxTexture.width; ++x)
			{
				Color pixel = new Color(0.1f,0.1f,0.1f,0.99f);
				backgroundBoxTexture.SetPixel(x, y, pixel);
			}
		}
		backgroundBoxTexture.Apply();
	}

}
