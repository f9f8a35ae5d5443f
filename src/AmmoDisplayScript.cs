/*
 * Draws a row of four arrow-type buttons near the bottom of the screen during play, each labelled
 * with how many of that type remain. Update formats the counts in GameControlScript.specialArrows
 * into arrowText every frame, and OnGUI draws from those strings. Clicking a button asks the bow
 * component on the "Bow" object to switch to that arrow type.
 */
using UnityEngine;

public class AmmoDisplayScript : MonoBehaviour {
	
	public Font ammoDisplayFont;
	public Texture[] arrowTextures = new Texture[4];
	/// <summary>
	/// Static, so the bow can copy its current selection here each frame without holding a
	/// reference to this component.
	/// </summary>
	public static int arrowTypeIndex;
	
	private string[] arrowText = new string[4];
	
	private BowComputerScript bowComputerScript;
	private BowMobileScript bowMobileScript;
	
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
		
		// Slot 0 is the default arrow, which has no count, so its label is set once and Update
		// never overwrites it.
		arrowText[0] = "999";
		
		bowComputerScript = GameObject.Find("Bow").GetComponent<BowComputerScript>();
		bowMobileScript = GameObject.Find("Bow").GetComponent<BowMobileScript>();
	}
	
	void Update () 
	{
		// Format the number of special arrows into strings
		arrowText[1] = string.Format("{0:n0}", GameControlScript.specialArrows[0]);
		arrowText[2] = string.Format("{0:n0}", GameControlScript.specialArrows[1]);
		arrowText[3] = string.Format("{0:n0}", GameControlScript.specialArrows[2]);
	}
	
	void OnGUI()
	{
		if (!GameControlScript.isPlaying || GameControlScript.isOnTutorial) {
			return;
		}
		
		// Display number of types of arrows
		for (int i = 0; i < 4; i++) {	
			// Skip over non-owned types of arrows
			if (i > 0 && GameControlScript.specialArrows[i - 1] < 1) {
				// Slot i reads specialArrows[i - 1], so special types with fewer than 1 arrow get
				// no button at all.
				continue;
			}
			
			GUIStyle ammoStyle = new GUIStyle();
			ammoStyle.font = ammoDisplayFont;
			ammoStyle.fontSize = (int)(0.025f * Screen.width);
			ammoStyle.normal.textColor = Color.white;
			ammoStyle.alignment = TextAnchor.UpperLeft;
			ammoStyle.contentOffset = new Vector2(0, 0);
			
			// Slot i sits at x = 0.3W + 0.1W·i; when selected, the 1.3 growth shifts it left by
			// 0.03W and widens it to 0.13W (W = 1000, slot 2: x 500 → 470, width 130).
			float buttonGrowth = 1;
			if (arrowTypeIndex == i) {
				buttonGrowth = 1.3f;
			}
			
			// Calculate button position using percents of screensize
			Rect ammoButtonRect = new Rect(
				(Screen.width * (0.3f)) + (i * Screen.width * (0.1f)) - ((buttonGrowth - 1) * 0.1f * Screen.width),
				(Screen.height * (0.8f)) - ((buttonGrowth - 1) * 0.1f * Screen.height),
				Screen.width * (0.1f) * buttonGrowth,
				Screen.height * (0.2f) * buttonGrowth
			);
			
			// Draw button
			if(GUI.Button(ammoButtonRect, new GUIContent(arrowTextures[i]), ammoStyle)) {
				if (bowComputerScript) {
					bowComputerScript.SwitchArrowTo(i, false);
				} else if (bowMobileScript) {
					bowMobileScript.SwitchArrowTo(i, false);
				}
			}
			// Draw on-top the number of ammo left
			GUI.Label(ammoButtonRect, new GUIContent(arrowText[i]), ammoStyle);
			ammoStyle.alignment = TextAnchor.UpperCenter;
		}
	}
}
