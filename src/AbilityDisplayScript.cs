/*
 * Draws the two equipped ability buttons during play and passes clicks, or the Q and W keys, to
 * ActivateAbility on the AbilityControllerScript of the same object. Each button's visible part
 * grows from the bottom with the ability's cooldown progress, and its background changes once
 * IsReady is true.
 */
using UnityEngine;

public class AbilityDisplayScript : MonoBehaviour {
	
	public Texture2D slowTimeIcon;
	public Texture2D vortexIcon;
	public Texture2D confusionIcon;
	public Texture2D bombIcon;
	public Texture2D doorReviveIcon;
	public Texture2D rapidFireIcon;
	public Texture2D backgroundCircleComplete;
	public Texture2D backgroundCircleIncomplete;
	private AbilityControllerScript abilities;
	public Texture2D[] icons = new Texture2D[6];
	/// <summary>
	/// Ability index held in each of the two slots, or -1 when empty; the ability select screen
	/// writes these.
	/// </summary>
	public int[] equippedAbility;
	private MainMenuScript mainMenuScript;

	// Use this for initialization
	void Start () {
		equippedAbility = new int[2];
		icons[0] = slowTimeIcon;
		icons[1] = vortexIcon;
		icons[2] = confusionIcon;
		icons[3] = bombIcon;
		icons[4] = doorReviveIcon;
		icons[5] = rapidFireIcon;
		abilities = this.GetComponent<AbilityControllerScript>();
		equippedAbility[0] = -1;
		equippedAbility[1] = -1;
		mainMenuScript = GameObject.Find("MainMenuUI").GetComponent<MainMenuScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		// && binds before ||: shown during play outside the tutorial, or in the tutorial once
		// enemyTypeIndex is 5.
		if(GameControlScript.isPlaying && !GameControlScript.isOnTutorial || (GameControlScript.isOnTutorial && mainMenuScript.enemyTypeIndex == 5)){
			
			Texture2D backgroundCircle;
			GUIStyle buttonStyle = new GUIStyle();
			float width = Screen.width/10;
			float height = Screen.height/8;
		
			if(equippedAbility[0] != -1){
				// The group clips to the lower part of the button, whose contents are drawn
				// offsetY higher. Example: height 100 and progress 0.25 give offsetY 75, so only
				// the bottom 25 pixels show.
				int offsetY = (int)(height - height*abilities.GetCooldownProgress(equippedAbility[0]));
				GUI.BeginGroup (new Rect ((Screen.width/48), Screen.height/48 + offsetY, width, height * abilities.GetCooldownProgress(equippedAbility[0])));
				
				if(!abilities.IsReady(equippedAbility[0])){
					backgroundCircle = backgroundCircleIncomplete;
				}else{
					backgroundCircle = backgroundCircleComplete;
				}
				GUI.Box(new Rect (0,-offsetY , width,height), backgroundCircle, buttonStyle);
				// The key counts even while the button is partly hidden; ActivateAbility ignores
				// it until the ability is ready.
				if (GUI.Button (new Rect (0, -offsetY, width, height), icons[equippedAbility[0]], buttonStyle) || Input.GetKeyDown("q")){
					abilities.ActivateAbility(equippedAbility[0]);
				}
				GUI.EndGroup ();
			}
		
			if(equippedAbility[1] != -1){
				int offsetY = (int)(height - height*abilities.GetCooldownProgress(equippedAbility[1]));
				GUI.BeginGroup (new Rect ((Screen.width/8), Screen.height/48 + offsetY, width, height * abilities.GetCooldownProgress(equippedAbility[1])));
				
				if(!abilities.IsReady(equippedAbility[1])){
					backgroundCircle = backgroundCircleIncomplete;
				}else{
					backgroundCircle = backgroundCircleComplete;
				}
				GUI.Box(new Rect (0,-offsetY , width,height), backgroundCircle, buttonStyle);
				if (GUI.Button (new Rect (0, -offsetY, width, height), icons[equippedAbility[1]], buttonStyle) || Input.GetKeyDown("w")){
					abilities.ActivateAbility(equippedAbility[1]);
				}
				GUI.EndGroup ();
			}
		}
	}
}
