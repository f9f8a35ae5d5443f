/*
 * Holds the game's progress, upgrade levels and screen-state flags as static fields, saves and
 * loads them, controls pausing and time scale, and draws the top-right store and pause buttons
 * plus the pause menu. Awake loads the saved values through IOManager. SaveInfo writes the same
 * keys back on a 30-second timer, on pause, on store toggle and on quit. Each frame Update folds
 * the screen flags into isPaused, which sets Time.timeScale to 0 or gameSpeed and feeds isPlaying
 * and cursor visibility. StartLevel resets the door, enemies and traps for the current level,
 * placing traps according to the upgrade indexes.
 */
using UnityEngine;

public class GameControlScript : MonoBehaviour
{
	/// <summary>
	/// Grey used as the normal button tint; pause-menu buttons return to it after green or red
	/// highlighting.
	/// </summary>
	private Color defaultColor = new Color(0.498f, 0.498f, 0.498f);
	/// <summary>
	/// Time scale used whenever no screen flag pauses the game.
	/// </summary>
	public float gameSpeed = 1;
	
	public static int[] specialArrows = new int[3]; //0 = fire, 1 = ice, 2 = lightning
	
	public Font arial;
	/// <summary>
	/// Progress and upgrade levels are static so other scripts read them without a reference; each
	/// is saved and loaded under its own key in SaveInfo and LoadInfo.
	/// </summary>
	public static int coins;
	public static int doorHealthIndex;
	public static int doorRegenerationIndex;
	public static int fireArrowsUpgradeIndex;
	public static int iceArrowsUpgradeIndex;
	public static int lightningArrowsUpgradeIndex;
	public static int spikesIndex;
	public static int explosiveBarrelIndex;
	public static int glueIndex;
	public static int moneyGeneratorIndex;
	public static int levelReachedIndex;
	public static int difficultyIndex;
	
	/// <summary>
	/// These initializers are replaced by the saved values when LoadInfo runs in Awake.
	/// </summary>
	public static int slowTimeIndex = 0;
	public static int vortexIndex;
	public static int confusionIndex = 0;
	public static int bombIndex = 0;
	public static int wallReviveIndex = 0;
	public static int rapidFireIndex = 0;

	/// <summary>
	/// Keys for IOManager. On mobile each key is concatenated with its value in one line, and the
	/// reader takes a value as the text between its key and the next '&lt;'.
	/// </summary>
	private static readonly string COINS_FILENAME = "<Coins>";
	private static readonly string FIRE_ARROWS_FILENAME = "<FireArrows>";
	private static readonly string ICE_ARROWS_FILENAME = "<IceArrows>";
	private static readonly string LIGHTNING_ARROWS_FILENAME = "<LightningArrows>";
	
	private static readonly string DOOR_HEALTH_FILENAME = "<DoorHealth>";
	private static readonly string REGENERATE_LEVEL_FILENAME = "<RegenerateLevel>";
	
	private static readonly string FIRE_ARROWS_UPGRADE_FILENAME = "<FireUpgrade>";
	private static readonly string ICE_ARROWS_UPGRADE_FILENAME = "<IceUpgrade>";
	private static readonly string LIGHTNING_ARROWS_UPGRADE_FILENAME = "<LightningUpgrade>";
	private static readonly string SPIKES_UPGRADE_FILENAME = "<SpikesUpgrade>";
	private static readonly string EXPLOSIVE_BARREL_FILENAME = "<ExplosiveBarrelUpgrade>";
	private static readonly string GLUE_TRAP_FILENAME = "<GlueTrapUpgrade>";
	private static readonly string MONEY_GENERATOR_FILENAME = "<MoneyGeneratorUpgrade>";
	private static readonly string LEVEL_REACHED_FILENAME = "<LevelReached>";
	private static readonly string DIFFICULTY_FILENAME = "<Difficulty>";
	
	private static readonly string SLOW_TIME_FILENAME = "<SlowTimeAbility1>";
	private static readonly string VORTEX_FILENAME = "<VortexAbility1>";
	private static readonly string CONFUSION_FILENAME = "<ConfusionAbility1>";
	private static readonly string BOMB_FILENAME = "<BombAbility1>";
	private static readonly string WALL_REVIVE_FILENAME = "<WallReviveAbility2>";
	private static readonly string RAPID_FIRE_FILENAME = "<RapidFireAbility1>";

	private static readonly string HAS_PLAYED_TUTORIAL_FILENAME = "<PlayedTutorial>";
	
	private static readonly string USE_SCOPE_FILENAME = "<UseScope";

	/// <summary>
	/// Screen-state flags shared by the game's scripts. Update recomputes isOnStore, isPaused and
	/// isPlaying every frame, so setting those three elsewhere lasts only until the next Update.
	/// </summary>
	public static bool isMusicMuted;
	public static bool isEffectMuted;
	public static bool isPaused;
	public static bool isOnStore;
	public static bool isOnMainMenu = true;
	public static bool isOnLevelScreen;
	public static bool isPlaying;
	public static bool isOnLevelSelect;
	public static bool isLevelPaused;
	public static bool isOnAbilitySelect;
	public static bool isOnTutorial;
	public static bool isOnTutorialLevelScreen;
	public static bool disableGUI;
	
	public static bool hasPlayedTutorial;
	
	public static bool isOnTutorialDialog;
	public static bool isOnCreditsScreen;

	/// <summary>
	/// Toggled from the pause menu, saved with the progress, and forced back on in Start when coins
	/// is 0.
	/// </summary>
	public static bool scopeEnabled = true;
	public static bool isMobile;

	public GameObject spikesPrefab;
	public GameObject explosiveBarrelPrefab;
	public GameObject glueTrapPrefab;
	public GameObject moneyGeneratorPrefab;
	
	/// <summary>
	/// Static copy of the store prefab, assigned in Awake so that the static OnStore can
	/// instantiate it.
	/// </summary>
	public static GameObject store;
	public GameObject storePublic;	
	
	/// <summary>
	/// The open store instance. It is non-null exactly while the store is shown, and Update derives
	/// isOnStore from it.
	/// </summary>
	private static GameObject ourStore;

	private DoorScript doorScript; //ours not theres
	private Transform doorPosition;
	
	/// <summary>
	/// One-pixel texture built in Start, for drawing box backgrounds.
	/// </summary>
	public static Texture2D backgroundBoxTexture;
	
	private bool showCursor;
	/// <summary>
	/// Set in OnGUI when the mouse is over the top-right buttons, the top-left quarter or the
	/// bottom dialog strip; Update then shows the cursor.
	/// </summary>
	private bool isHovering;
    
	public Texture2D pauseIcon;
	public Texture2D storeIcon;
	private string[] difficultyText = new string[] { "Easy", "Med", "Hard" };

	/// <summary>
	/// isMobile must be set before LoadInfo, because every IOManager call branches on it.
	/// DontDestroyOnLoad keeps this object, its audio source and its state alive across scene
	/// loads.
	/// </summary>
	void Awake()
	{
		isMobile = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
		DontDestroyOnLoad(gameObject);
		store = storePublic;
		LoadInfo();
	}
	
	/// <summary>
	/// A vortex level of 0 is raised to 1, and the ability controller then recomputes its levels.
	/// Scope is forced on when coins is 0, overriding the loaded setting.
	/// </summary>
	void Start()
	{
		if (vortexIndex == 0) {
			vortexIndex = 1;
			GameObject.Find("AbilityControl").GetComponent<AbilityControllerScript>().DetermineLevels();
		}
		isOnMainMenu = true;
		if (coins == 0) {
			scopeEnabled = true;
		}
		CreateBoxBackgroundTexture();
		// Update recomputes cursor visibility every frame after this.
		Screen.showCursor = false;
	}
	
	void Update() 
	{	
		// Saves on the first frame of every 30 seconds.
		if (Time.time % 30f < Time.deltaTime) {
			// With timeScale 0, game time stops and deltaTime is 0, so no autosave happens while
			// paused. For example, at 60.01 s with a 0.02 s frame, 60.01 % 30 = 0.01 < 0.02, so
			// that frame saves.
			SaveInfo();
		}
		
		if(Input.GetKeyDown("m"))
			isMusicMuted = !isMusicMuted;
	
		// The pause key works only where OnGUI draws the pause button; the store key below uses
		// the store button's condition.
		if (Input.GetKeyDown("p")) 
			if (isLevelPaused || isPlaying || (isOnMainMenu && !isOnLevelSelect))
				OnPause();

		if (Input.GetKeyDown("s"))
			if (isOnStore || isPlaying || (isOnMainMenu && !isOnLevelSelect))
				OnStore();

		// isOnStore follows whether a store instance exists, so it is set here rather than in
		// OnStore.
		if (ourStore != null)
			isOnStore = true;
		else
			isOnStore = false;

		// Any open overlay or menu pauses the game. Time.timeScale 0 also stops the scaled
		// Time.time and deltaTime that other code reads.
		isPaused = isLevelPaused || isOnStore || isOnLevelScreen || isOnAbilitySelect || isOnTutorialLevelScreen || isOnTutorialDialog || isOnLevelSelect || isOnCreditsScreen;
		if (isPaused) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = gameSpeed;
		}
		
		Screen.showCursor = isPaused || isHovering || isOnLevelSelect;
		
		// This is computed after the key handlers, so they saw the previous frame's value.
		isPlaying = !isPaused && !isOnMainMenu;

		// Music pauses and resumes with the mute flag, which both the M key and the pause menu
		// toggle.
		if (isMusicMuted && audio.isPlaying) {
			audio.Pause();
		} else if (!isMusicMuted && !audio.isPlaying) {
			audio.Play();
		}
	}
	
	/// <summary>
	/// Setting isOnAbilitySelect pauses the game through Update until the ability screen clears the
	/// flag. The door and its position are found by name and the enemies by tag, so those objects
	/// must exist in the loaded scene.
	/// </summary>
	public void StartLevel()
	{
		isOnAbilitySelect = true;
		
		doorPosition = GameObject.Find("DoorPosition").transform;
		doorScript = GameObject.Find("Door").GetComponent<DoorScript>();
		doorScript.Revive();
		
		DestroyAll("Enemy");
		
		// The money generator is replaced rather than added, so each level start leaves one
		// instance from this call.
		if (moneyGeneratorIndex > 0) {
			DestroyAll("MoneyGenerator");
			Instantiate(moneyGeneratorPrefab, Vector3.zero, Quaternion.identity);
		}
		
		// On level 18, traps already in the scene are kept unless their upgrade is 0. The method
		// returns before placing new traps or reading gluePositions.
		if (LevelCreator.currentLevel == 18) {
			if (glueIndex == 0) DestroyAll("Glue");
			if (spikesIndex == 0) DestroyAll("Spikes");
			if (explosiveBarrelIndex == 0) DestroyAll("ExplosiveBarrel");
			return;
		}
		
		DestroyAll("Glue");
		DestroyAll("Spikes");
		DestroyAll("ExplosiveBarrel");
		
		// Spikes go 5 units in front of the door position and 2 below it.
		if (spikesIndex > 0) {
			Instantiate(spikesPrefab, doorPosition.transform.position + 5*doorPosition.forward + 2*Vector3.down, Quaternion.identity);
		}
		// Five barrels are placed 10, 20, 30, 40 and 50 units ahead. Each is pushed sideways by a
		// random amount up to ±2(i+1), so the third barrel (i = 2) lands within 6 units either
		// side. In the Bridge scene every barrel's spread is ±1.
		if (explosiveBarrelIndex > 0) {
			for (int i = 0; i < 5; i++) {
				float newi = i + 1;
				if (Application.loadedLevelName == "Bridge")
					newi = 0.5f;
				Instantiate(explosiveBarrelPrefab, doorPosition.transform.position + 10*(i+1)*doorPosition.forward + Random.Range(-2 * newi, 2 * newi) * doorPosition.right + 0.5f*Vector3.down, doorPosition.rotation);
			}
		}
		// Three levels share each glue position: currentLevel / 3 maps levels 0–17 to entries 0–5,
		// so level 7 uses entry 2.
		if (glueIndex > 0) {
			Instantiate(glueTrapPrefab, gluePositions[LevelCreator.currentLevel/3], doorPosition.rotation);
		}
	}
	
	/// <summary>
	/// World positions for the glue trap, one per group of three levels.
	/// </summary>
	private Vector3[] gluePositions = new Vector3[6] { new Vector3(70.5f, 20.7f, 57.25f), new Vector3(103f, 0.3f, 98.1f),
												      new Vector3(70.9f, 19.8f, 56.7f), new Vector3(296.6f, 0.77f, 207.3f),
													  new Vector3(4f, 9.1f, 4.45f), new Vector3(78.4f, 0, 48.4f) };

	/// <summary>
	/// Nothing is drawn while level select is open.
	/// </summary>
	void OnGUI() 
	{
		if (isOnLevelSelect)
			return;
		
		// Two icon slots begin at 80% of the screen width, each 10% wide and 15% tall. The second
		// starts width × 1.1 further right, truncated to an integer, so at 1000 px wide the slots
		// start at x = 800 and 910.
		Rect[] topRight = new Rect[2];
		float startX = Screen.width * 0.8f; 
		for (int i = 0; i < topRight.Length; i++) {
			float width = 0.1f * Screen.width;
			float height = 0.15f * Screen.height;
			topRight[i] = new Rect(startX, Screen.height * 0.01f, width, height);
			startX += (int)(width*1.1f);
		}
		Vector2 mousePos = Input.mousePosition;
		// Input.mousePosition counts y from the bottom and GUI rectangles count from the top, so y
		// is flipped before the hit tests.
		mousePos.y = Screen.height - mousePos.y;
		Rect topRightRect = new Rect(Screen.width * 0.8f, 0, Screen.width * 0.2f, Screen.height * 0.2f);
		Rect spikesRect = new Rect(0, 0, Screen.width * 0.25f, Screen.height * 0.25f);
		Rect dialogRect = new Rect(Screen.width * 0.3f, Screen.height * 0.8f, Screen.width * 0.4f, Screen.height * 0.1f);
		if (topRightRect.Contains(mousePos) || spikesRect.Contains(mousePos) || dialogRect.Contains(mousePos))
			isHovering = true;
		else
			isHovering = false;

		// A new GUIStyle has no background, so the icon buttons draw only their textures.
		GUIStyle centered = new GUIStyle();
		centered.alignment = TextAnchor.MiddleCenter;
		
		
		if (isOnStore || isPlaying || (isOnMainMenu && !isOnLevelSelect)) 
			if (GUI.Button(topRight[0], new GUIContent(storeIcon), centered)) 
				OnStore();

		if (isLevelPaused || isPlaying || (isOnMainMenu && !isOnLevelSelect)) {
			if (GUI.Button(topRight[1], new GUIContent(pauseIcon), centered))
				OnPause();
		}
		
		if (isLevelPaused) {
			// The box height, 0.085 × 7 of the screen, covers the seven rows laid out below in
			// 0.08 steps starting at 21% of the height.
			GUI.Box(new Rect(0.4f * Screen.width, 0.2f * Screen.height, 0.2f * Screen.width, 0.085f * pauseMenuRectsToMake * Screen.height), new GUIContent(""));
			// GetStyle returns the skin's own Button style, so these font and colour changes also
			// apply to other buttons drawn with this skin.
			GUIStyle buttonStyle = GUI.skin.GetStyle("Button");
			buttonStyle.fontSize = (int)(0.03f * Screen.height);
			buttonStyle.font = arial;
			buttonStyle.normal.textColor = Color.white;
			buttonStyle.alignment = TextAnchor.MiddleCenter;
			Rect[] rects = new Rect[pauseMenuRectsToMake];
			for (int i = 0; i < rects.Length; i++) {
				rects[i] = new Rect(0.41f * Screen.width, (0.21f + 0.08f * i) * Screen.height, 0.18f * Screen.width, 0.075f * Screen.height);
			}
			
			// pos walks the rows in order, and the number of rows used must not exceed
			// pauseMenuRectsToMake, the length of rects.
			int pos = 0;
			if (GUI.Button(rects[pos], new GUIContent("Unpause (P)"), buttonStyle)) {
				isLevelPaused = false;
			}
			
			pos++;
			//diff stuff
			Rect levelRect = new Rect(rects[pos]);
			// Difficulty row: three buttons 5.4% wide, stepping 6.3%, so at 1000 px they start at
			// 410, 473 and 536; the selected one is green.
			float diffX = 0.41f * Screen.width;
			levelRect.width = 0.054f * Screen.width;
			for (int i = 0; i < 3; i++) {
				levelRect.x = diffX;
				if (difficultyIndex == i) {
					GUI.backgroundColor = Color.green;
				} else {
					GUI.backgroundColor = defaultColor;
				}
				if (GUI.Button(levelRect, new GUIContent(difficultyText[i]), buttonStyle)) {
					difficultyIndex = i;
				}
				diffX += 0.063f * Screen.width;
			}
			
			pos++;
			if (scopeEnabled) {
				GUI.backgroundColor = Color.green;
			} else {
				GUI.backgroundColor = Color.red;
			}
			if (GUI.Button(rects[pos], new GUIContent("Use Scope"), buttonStyle)) {
				scopeEnabled = !scopeEnabled;
			}
			pos++;

			if (isMusicMuted) {
				GUI.backgroundColor = Color.red;
			} else {
				GUI.backgroundColor = defaultColor;
			}
			if (GUI.Button(rects[pos], new GUIContent("Mute Music (M)"), buttonStyle)) { 
				isMusicMuted = !isMusicMuted;
			}
			pos++;
			
			if (isEffectMuted) {
				GUI.backgroundColor = Color.red;
			} else {
				GUI.backgroundColor = defaultColor;
			}
			if (GUI.Button(rects[pos], new GUIContent("Mute Sound FX"), buttonStyle)) {
				isEffectMuted = !isEffectMuted;
			}
			// Restores the default tint so the remaining buttons do not keep the last red or
			// green.
			GUI.backgroundColor = defaultColor;
			pos++;
			
			// This object survives the scene load, so its flags are set here for the main menu.
			if (GUI.Button(rects[pos], new GUIContent("Main Menu"), buttonStyle)) {
				Application.LoadLevel("MainMenu");
				isLevelPaused = false;
				isOnMainMenu = true;
				isOnTutorial = false;
			}
			pos++;

			// Progress is saved before quitting, since the last timer save may be up to 30 seconds
			// old.
			if (GUI.Button(rects[pos], new GUIContent("Quit"), buttonStyle)) {
				SaveInfo();
				Application.Quit();
			}
			pos++;
		}
	}
	
	/// <summary>
	/// Row count for the pause menu: unpause, difficulty, scope, music, sound effects, main menu
	/// and quit.
	/// </summary>
	private int pauseMenuRectsToMake = 7;
	
	/// <summary>
	/// Saves before every toggle, so pausing also records progress.
	/// </summary>
	void OnPause()
	{
		SaveInfo();
		isLevelPaused = !isLevelPaused;
	}
	
	/// <summary>
	/// Records whether the ability screen was open when the store opened, so closing the store
	/// returns to it.
	/// </summary>
	private static bool shouldSwitchBackToAbility;
	
	/// <summary>
	/// Toggles the store. Closing destroys the instance and restores the ability-select flag.
	/// Opening instantiates the prefab and clears that flag while the store is shown. It is static
	/// so other scripts can call it.
	/// </summary>
	public static void OnStore()
	{
		SaveInfo();
		if (ourStore != null) {
			Destroy(ourStore);
			ourStore = null;
			isOnAbilitySelect = shouldSwitchBackToAbility;
		} else {
			ourStore = Instantiate(store, Vector3.zero, Quaternion.identity) as GameObject;
			shouldSwitchBackToAbility = isOnAbilitySelect;
			isOnAbilitySelect = false;
		}
	}
	
	/// <summary>
	/// StartSave must come first and EndSave last: on mobile, StartSave clears the buffer that each
	/// Set call appends to, and EndSave writes it to disk. These keys must match the ones LoadInfo
	/// reads.
	/// </summary>
	public static void SaveInfo()
	{
		IOManager.StartSave();
		
		IOManager.SetInt(COINS_FILENAME, coins);
		
		IOManager.SetInt(DOOR_HEALTH_FILENAME, doorHealthIndex);
		IOManager.SetInt(REGENERATE_LEVEL_FILENAME, doorRegenerationIndex);
		
		IOManager.SetInt(FIRE_ARROWS_FILENAME, specialArrows[0]);
		IOManager.SetInt(ICE_ARROWS_FILENAME, specialArrows[1]);
		IOManager.SetInt(LIGHTNING_ARROWS_FILENAME, specialArrows[2]);
		
		IOManager.SetInt(FIRE_ARROWS_UPGRADE_FILENAME, fireArrowsUpgradeIndex);
		IOManager.SetInt(ICE_ARROWS_UPGRADE_FILENAME, iceArrowsUpgradeIndex);
		IOManager.SetInt(LIGHTNING_ARROWS_UPGRADE_FILENAME, lightningArrowsUpgradeIndex);
		IOManager.SetInt(SPIKES_UPGRADE_FILENAME, spikesIndex);
		IOManager.SetInt(EXPLOSIVE_BARREL_FILENAME, explosiveBarrelIndex);
		IOManager.SetInt(GLUE_TRAP_FILENAME, glueIndex);
		IOManager.SetInt(MONEY_GENERATOR_FILENAME, moneyGeneratorIndex);
		IOManager.SetInt(LEVEL_REACHED_FILENAME, levelReachedIndex);
		IOManager.SetInt(DIFFICULTY_FILENAME, difficultyIndex);
		
		IOManager.SetInt(SLOW_TIME_FILENAME, slowTimeIndex);
		IOManager.SetInt(VORTEX_FILENAME, vortexIndex);
		IOManager.SetInt(CONFUSION_FILENAME, confusionIndex);
		IOManager.SetInt(BOMB_FILENAME, bombIndex);
		IOManager.SetInt(WALL_REVIVE_FILENAME, wallReviveIndex);
		IOManager.SetInt(RAPID_FIRE_FILENAME, rapidFireIndex);

		IOManager.SetBool(HAS_PLAYED_TUTORIAL_FILENAME, hasPlayedTutorial);

		IOManager.SetBool(USE_SCOPE_FILENAME, scopeEnabled);
			
		IOManager.EndSave();
	}
	
	/// <summary>
	/// StartLoad must run before the first Get so the mobile save line is in memory; a key missing
	/// from it reads as 0 or false.
	/// </summary>
	void LoadInfo()
	{ 
		IOManager.StartLoad();		
		
		coins = IOManager.GetInt(COINS_FILENAME);

		doorHealthIndex = IOManager.GetInt(DOOR_HEALTH_FILENAME);
		doorRegenerationIndex = IOManager.GetInt(REGENERATE_LEVEL_FILENAME);

		specialArrows[0] = IOManager.GetInt(FIRE_ARROWS_FILENAME);
		specialArrows[1] = IOManager.GetInt(ICE_ARROWS_FILENAME);
		specialArrows[2] = IOManager.GetInt(LIGHTNING_ARROWS_FILENAME);
		
		fireArrowsUpgradeIndex = IOManager.GetInt(FIRE_ARROWS_UPGRADE_FILENAME);
		iceArrowsUpgradeIndex = IOManager.GetInt(ICE_ARROWS_UPGRADE_FILENAME);
		lightningArrowsUpgradeIndex = IOManager.GetInt(LIGHTNING_ARROWS_UPGRADE_FILENAME);
		spikesIndex = IOManager.GetInt(SPIKES_UPGRADE_FILENAME);
		explosiveBarrelIndex = IOManager.GetInt(EXPLOSIVE_BARREL_FILENAME);
		glueIndex = IOManager.GetInt(GLUE_TRAP_FILENAME);
		moneyGeneratorIndex = IOManager.GetInt(MONEY_GENERATOR_FILENAME);
		levelReachedIndex = IOManager.GetInt(LEVEL_REACHED_FILENAME);
		difficultyIndex = IOManager.GetInt(DIFFICULTY_FILENAME); 
		
		slowTimeIndex = IOManager.GetInt(SLOW_TIME_FILENAME);
		vortexIndex = IOManager.GetInt(VORTEX_FILENAME);
		confusionIndex = IOManager.GetInt(CONFUSION_FILENAME);
		bombIndex = IOManager.GetInt(BOMB_FILENAME);
		wallReviveIndex = IOManager.GetInt(WALL_REVIVE_FILENAME);
		rapidFireIndex = IOManager.GetInt(RAPID_FIRE_FILENAME);
		
		hasPlayedTutorial = IOManager.GetBool(HAS_PLAYED_TUTORIAL_FILENAME);
		
		scopeEnabled = IOManager.GetBool(USE_SCOPE_FILENAME);
	}

	/// <summary>
	/// Destroys every active object with the given tag; Destroy takes effect at the end of the
	/// frame.
	/// </summary>
	public static void DestroyAll(string typeToDestroy)
	{
		GameObject[] stuff = GameObject.FindGameObjectsWithTag(typeToDestroy);
		foreach (GameObject go in stuff) {
			Destroy(go);
		}
	}

	/// <summary>
	/// Same, except that the given object is skipped, so a caller can clear its tag group while
	/// keeping itself.
	/// </summary>
	public static void DestroyAll(string typeToDestroy, GameObject gameObjectNotToDestroy)
	{
		GameObject[] stuff = GameObject.FindGameObjectsWithTag(typeToDestroy);
		foreach (GameObject go in stuff) {
			if (go != gameObjectNotToDestroy) {
				Destroy(go);
			}
		}
	}

	/// <summary>
	/// Fills the single pixel with a 90%-opaque dark grey. Apply uploads the pixel so that GUI
	/// drawing sees it.
	/// </summary>
	private void CreateBoxBackgroundTexture()
	{
		backgroundBoxTexture = new Texture2D(1, 1);
		for (int y = 0; y < backgroundBoxTexture.height; y++) {
			for (int x = 0; x < backgroundBoxTexture.width; x++) {
				Color color = new Color(0.1f, 0.1f, 0.1f, 0.9f); 
				backgroundBoxTexture.SetPixel(x, y, color);
			}
		}
		backgroundBoxTexture.Apply();
	}
}
