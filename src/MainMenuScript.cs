/*
 * Drives the main-menu scene's immediate-mode GUI and its scripted tutorial, reading and writing
 * the static flags on GameControlScript to decide which screen is shown. Start fills the level
 * icon grid and the header names. OnGUI draws the level select grid, the tutorial's scrolling
 * hint, popups and dialogs, and the credits panel from those flags on each GUI event.
 * StartTutorial must run before Update reaches UpdateTutorial, because it caches the enemy creator
 * and bow scripts and spawns the target light and pointing hand that UpdateTutorial uses.
 * EndTutorial restores the arrow hit flags and leaves for a level, the menu scene or level select.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

    public Texture2D endlessLevelTexture;
    public Texture2D[] shoreIcons;
    public Texture2D[] forestIcons;
    public Texture2D[] townIcons;
    public Texture2D[] bridgeIcons;
    public Texture2D[] cliffIcons;
    public Texture2D[] castleIcons;
    public Texture2D backButtonIcon;

    public Font agentOrange;

    /// <summary>
    /// Rows are the six areas in the order of levelHeaderText and columns are the three levels of
    /// each area; OnGUI numbers a cell as area * 3 + column.
    /// </summary>
    Texture2D[,] levelIcons = new Texture2D[6,3];
    string[] levelHeaderText = new string[6];

    bool isFirstGame;

    public GameObject enemyTargetLightPrefab;
    public GameObject pointingHandPrefab;

    public Texture2D[] tutorialDialogTextures = new Texture2D[7];

    GameObject ourTutorialEnemy;
    GameObject ourEnemyTargetLight;
    GameObject ourPointingHand;

    EnemyCreatorScript enemyCreatorScript;
    BowComputerScript bowComputerScript;
    BowMobileScript bowMobileScript;

    /// <summary>
    /// One flag per body-part tutorial step (torso, legs, head), set once that step's dialog has
    /// been opened so that each step runs only once.
    /// </summary>
    bool[] collidersHaveBeenInstantiated = new bool[3];

    /// <summary>
    /// Starts at -1 because StartTutorialDialog increments before the dialog is shown, so the first
    /// dialog uses index 0; seven increments over a full tutorial match the seven dialog texts and
    /// textures.
    /// </summary>
    int currentTutorialDialogIndex = -1;

    /// <summary>
    /// Enemy type spawned for each tutorial stage, indexed by enemyTypeIndex before it is
    /// incremented.
    /// </summary>
    int[] enemyTypes = {5,1,4,3,2};

    /// <summary>
    /// Horizontal position of the scrolling hint as a fraction of screen width; starting at 1.0
    /// puts the first message at the right edge.
    /// </summary>
    float currentScrollingMessageProgress = 1.0f;
    string[] scrollingMessages = {"Click and hold to shoot arrows", "Fire arrows inflict damage over time", "Ice arrows slow enemies down", "Lightning arrows damage nearby enemies", "Activate powerups by clicking Q or W"};
    string[] tutorialDialogTexts = {"Shoot enemies' body\nto inflict damage", "Shoot enemies' legs\nto slow them", "Shoot enemies' head\nfor extra damage", "Fire arrows do\ndamage over time", "Ice arrows slow\n down enemies", "Lightning damages\n nearby enemies", "Clicking Q or W\n activates powerups"};
    Color[] scrollingMessageColors = { Color.white , new Color(1.0f, 0.76f, 0.76f) , new Color(0.075f, 1.0f, 0.77f), new Color(0.76f,0.76f,1.0f), new Color(0.275f,1.0f,0.67f)};
    /// <summary>
    /// Counts spawned tutorial stages from 0 to 5; OnGUI picks the current scrolling message and
    /// color with enemyTypeIndex - 1, so nothing is drawn while it is 0.
    /// </summary>
    public int enemyTypeIndex;

    void Awake() {
    }

	// Use this for initialization
	void Start () {
        // On mobile, the hints and the dialog that mention clicking or keys are replaced in this
        // instance's arrays.
        if (GameControlScript.isMobile) {
            scrollingMessages[0] = "Tap and pull down to shoot";
            scrollingMessages[4] = "Tap buttons to activate powerups";
            tutorialDialogTexts[6] = "Touching buttons\nactivates powerups";
        }
        // Switches the main camera to its menu setup and asks the bow, or its parents, to create
        // an arrow.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().SetMainMenuCamera();
        GameObject.Find("Bow").SendMessageUpwards("CreateNewArrow");
        LevelCreator.SetCurrentLevel(-1);

        // Each icon array must hold at least three textures, one per level of that area.
        levelIcons[0,0] = shoreIcons[0];
        levelIcons[0,1] = shoreIcons[1];
        levelIcons[0,2] = shoreIcons[2];

        levelIcons[1,0] = forestIcons[0];
        levelIcons[1,1] = forestIcons[1];
        levelIcons[1,2] = forestIcons[2];

        levelIcons[2,0] = bridgeIcons[0];
        levelIcons[2,1] = bridgeIcons[1];
        levelIcons[2,2] = bridgeIcons[2];

        levelIcons[3,0] = townIcons[0];
        levelIcons[3,1] = townIcons[1];
        levelIcons[3,2] = townIcons[2];

        levelIcons[4,0] = cliffIcons[0];
        levelIcons[4,1] = cliffIcons[1];
        levelIcons[4,2] = cliffIcons[2];

        levelIcons[5,0] = castleIcons[0];
        levelIcons[5,1] = castleIcons[1];
        levelIcons[5,2] = castleIcons[2];

        levelHeaderText[0] = "Shore";
        levelHeaderText[1] = "Forest";
        levelHeaderText[2] = "Bridge";
        levelHeaderText[3] = "Town";
        levelHeaderText[4] = "Cliff";
        levelHeaderText[5] = "Castle";


	}
	
	// Update is called once per frame
	void Update () {
	    if (GameControlScript.isOnTutorial) {
            UpdateTutorial();
        }
	}

	void OnGUI() {
        // Level select draws a full-screen backdrop box, a back button, then the unlocked level
        // buttons and the endless button.
        if (GameControlScript.isOnLevelSelect) {

            GUIStyle labelStyle = new GUIStyle();
            labelStyle.font = agentOrange;
            // Sizes are fractions of the screen so the layout scales with resolution; the header
            // font is a twelfth of the screen height.
            labelStyle.fontSize = Screen.height / 12;
            labelStyle.normal.textColor = Color.yellow;
            labelStyle.alignment = TextAnchor.UpperLeft;
            labelStyle.contentOffset = new Vector2(5.0f, 5.0f);
            labelStyle.normal.background = GameControlScript.backgroundBoxTexture;
            GUI.Box(new Rect(Screen.width /48, Screen.height /48, Screen.width /1.05f, Screen.height / 1.05f), new GUIContent("Level\n Select"), labelStyle);

            labelStyle.fontSize = Screen.height / 24;
            labelStyle.alignment = TextAnchor.MiddleCenter;
            labelStyle.normal.textColor = Color.white;
            // GetStyle returns the skin's shared style, so these edits carry over to every later
            // button drawn with it; that is why contentOffset is set back to zero after the back
            // button.
            GUIStyle buttonStyle = GUI.skin.GetStyle("Button");
            buttonStyle.font = agentOrange;
            buttonStyle.fontSize = Screen.height / 30;
            buttonStyle.alignment = TextAnchor.UpperCenter;
            buttonStyle.normal.textColor = Color.white;
            buttonStyle.contentOffset = new Vector2(0.0f, 5.0f);
            // Back loads scene index 0 and leaves level select.
            if (GUI.Button(new Rect(Screen.width * 0.85f, Screen.height /20, Screen.width *0.1f, Screen.height * 0.17f), backButtonIcon, buttonStyle)) {
                    Application.LoadLevel(0);
                    GameControlScript.isOnLevelSelect = false;
            }
            labelStyle.contentOffset = Vector2.zero;
            buttonStyle.contentOffset = Vector2.zero;

            // Level numbers run down each column: Shore 0-2, Forest 3-5, Bridge 6-8, Town 9-11,
            // Cliff 12-14, Castle 15-17.
            int levelCounter = 0;
            for (int y = 0; y < 6; y++) {
                // Area columns sit 1/6.4 of the screen width apart, and their levels stack
                // downward within each column.
                Rect levelLabelRect = new Rect(Screen.width/38 + y * Screen.width/6.4f, Screen.height/4.0f, Screen.width/6.8f, Screen.height/12.8f);
                GUI.Label(levelLabelRect, levelHeaderText[y], labelStyle);
                for (int x = 0; x < 3; x++) {
                    // Returning ends the whole OnGUI call, so no later level, header or endless
                    // button is drawn. For example, with levelReachedIndex 4, Shore's three levels
                    // and Forest's first two appear, then the method returns at counter 5. The
                    // endless button appears only once levelReachedIndex is 17 or more.
                    if (levelCounter > GameControlScript.levelReachedIndex) {
                        return;
                    }
                    Rect levelButtonRect = new Rect(Screen.width/24 + y * Screen.width/6.4f, Screen.height/3 + x * Screen.height/5.1f, Screen.width/8.8f, Screen.height/5.8f);
                    // Drawing with the Label style shows the icon as a bare image that still
                    // responds to clicks.
                    if (GUI.Button(levelButtonRect, levelIcons[y, x], GUI.skin.GetStyle("Label"))) {
                        StartLevel(levelCounter);
                    }
                    levelCounter++;
                }
            }
            GUI.Box(new Rect(Screen.width * 0.35f, Screen.height/20, (float)Screen.width / 6, (float)Screen.height / 13), new GUIContent("Endless"), labelStyle);
            if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 40, Screen.width * 0.3f, Screen.height * 0.22f), endlessLevelTexture, GUI.skin.GetStyle("Label"))) {
                // Level number 18 comes after the eighteen area levels.
                StartLevel(18);
            }


        } else if (GameControlScript.isOnTutorial && enemyTypeIndex > 0) {
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;
            GUIStyle labelStyle = new GUIStyle();
            labelStyle.font = agentOrange;
            labelStyle.fontSize = (int)(0.045f * screenWidth);
            labelStyle.normal.textColor = scrollingMessageColors[enemyTypeIndex-1];
            // The label is two screens wide, and its x position follows
            // currentScrollingMessageProgress, which UpdateTutorial moves leftward each frame.
            GUI.Label(new Rect(currentScrollingMessageProgress * screenWidth,0.8f * screenHeight,Screen.width * 2.0f,Screen.height * 0.15f), new GUIContent(scrollingMessages[enemyTypeIndex-1]), labelStyle);

            // Completion popup, raised by UpdateTutorial once all five stages are cleared.
            if (GameControlScript.isOnTutorialLevelScreen) {

                Rect tutorialPopup = new Rect(screenWidth * 0.25f,screenHeight * 0.3f, screenWidth * 0.5f, 0.4f * screenHeight);
                GUIStyle popupStyle = GUI.skin.GetStyle("Box");
                popupStyle.alignment = TextAnchor.UpperCenter;
                popupStyle.font = agentOrange;
                popupStyle.normal.textColor = Color.white;
                popupStyle.fontSize = (int)(0.04f * screenWidth);
                popupStyle.contentOffset = new Vector2(0.0f, 0.03f * screenHeight);
                GUI.Box(tutorialPopup, new GUIContent("Tutorial\nComplete!"), popupStyle);
                GUIStyle buttonStyle = GUI.skin.GetStyle("Button");
                buttonStyle.alignment = TextAnchor.MiddleCenter;
                buttonStyle.font = agentOrange;
                buttonStyle.fontSize = (int)(0.025f * screenWidth);
                Rect playRect = new Rect(tutorialPopup.xMin + tutorialPopup.width * 0.05f, tutorialPopup.yMin + tutorialPopup.height*0.7f, tutorialPopup.width * 0.4f, tutorialPopup.height * 0.25f);

                if (GUI.Button(playRect, new GUIContent("Play"), buttonStyle)) {
                    // Play and Menu both end the tutorial; when this is the first game,
                    // EndTutorial starts level 0 whichever button is pressed.
                    EndTutorial(false);
                }
                buttonStyle.fontSize = (int)(0.028f * screenWidth);
                Rect menuRect = new Rect(tutorialPopup.xMax - tutorialPopup.width * 0.45f, tutorialPopup.yMin + tutorialPopup.height*0.7f, tutorialPopup.width * 0.4f, tutorialPopup.height * 0.25f);
                if (GUI.Button(menuRect, new GUIContent("Menu"), buttonStyle)) {
                    EndTutorial(true);
                }
            }
            // Dialog for the current tutorial step; its text and picture both come from
            // currentTutorialDialogIndex.
            if (GameControlScript.isOnTutorialDialog) {

                Rect dialogPopup = new Rect(screenWidth * 0.3f, screenHeight * 0.2f, screenWidth * 0.4f, 0.6f * screenHeight);
                GUIStyle popupStyle = new GUIStyle();
                popupStyle.alignment = TextAnchor.UpperCenter;
                popupStyle.font = agentOrange;
                popupStyle.normal.textColor = Color.white;
                popupStyle.normal.background = GameControlScript.backgroundBoxTexture;
                popupStyle.fontSize = (int)(0.025f * screenWidth);
                popupStyle.contentOffset = new Vector2(0.0f, 0.03f * screenHeight);
                GUI.Box(dialogPopup, new GUIContent(tutorialDialogTexts[currentTutorialDialogIndex]), popupStyle);

                Rect imageRect = new Rect(dialogPopup.xMin + dialogPopup.width * 0.2f, dialogPopup.yMin + dialogPopup.height * 0.25f, dialogPopup.width * 0.6f, dialogPopup.height * 0.6f);

                // Fits the texture into imageRect, taking its aspect ratio as 1.73 width to
                // height.
                GUI.DrawTexture(imageRect, tutorialDialogTextures[currentTutorialDialogIndex], ScaleMode.ScaleToFit, true, 1.73f);

                float okButtonWidth = dialogPopup.width * 0.2f;
                // Centers the button horizontally in the dialog, near its bottom edge.
                Rect okButtonRect = new Rect(dialogPopup.xMax - (dialogPopup.width/2.0f + okButtonWidth/2.0f), dialogPopup.yMin + dialogPopup.height * 0.825f, okButtonWidth, dialogPopup.height * 0.15f);
                GUIStyle buttonStyle = GUI.skin.GetStyle("Button");
                buttonStyle.alignment = TextAnchor.MiddleCenter;
                buttonStyle.font = agentOrange;
                buttonStyle.fontSize = (int)(0.025f * screenWidth);

                // The Return key also closes the dialog.
                if (GUI.Button(okButtonRect, new GUIContent("Ok"), buttonStyle) || Input.GetKeyDown(KeyCode.Return)) {
                    GameControlScript.isOnTutorialDialog = false;
                }
            }
        } if (GameControlScript.isOnCreditsScreen) {
            // The credits panel is tested with a separate if, so it is drawn whether or not one of
            // the screens above is also shown.
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;

            Rect creditPanel = new Rect(screenWidth * 0.3f, screenHeight * 0.3f, screenWidth * 0.4f, 0.5f * screenHeight);
            GUIStyle popupStyle = GUI.skin.GetStyle("Box");
            popupStyle.alignment = TextAnchor.UpperCenter;
            popupStyle.font = agentOrange;
            popupStyle.normal.background = GameControlScript.backgroundBoxTexture;
            popupStyle.normal.textColor = Color.white;
            popupStyle.fontSize = (int)(0.025f * screenWidth);
            popupStyle.contentOffset = new Vector2(0.0f, 0.03f * screenHeight);
            GUI.Box(creditPanel, new GUIContent("\nGame by\n\nAlex Sample\n\nand Jamie Example"), popupStyle);


            float okButtonWidth = creditPanel.width * 0.2f;
            Rect okButtonRect = new Rect(creditPanel.xMax - (creditPanel.width / 2.0f + okButtonWidth / 2.0f), creditPanel.yMin + creditPanel.height * 0.825f, okButtonWidth, creditPanel.height * 0.15f);
            GUIStyle buttonStyle = GUI.skin.GetStyle("Button");
            buttonStyle.alignment = TextAnchor.MiddleCenter;
            buttonStyle.font = agentOrange;
            buttonStyle.fontSize = (int)(0.025f * screenWidth);

            // On mobile the panel just closes; on other platforms the MainMenu scene is reloaded.
            if (GUI.Button(okButtonRect, new GUIContent("Ok"), buttonStyle)) {
                GameControlScript.isOnCreditsScreen = false;
                if (!GameControlScript.isMobile) {
                    Application.LoadLevel("MainMenu");
                }
            }
        }
        
    }

    /// <summary>
    /// Clears the menu flags and records the level in LevelCreator before the camera script loads
    /// it; both the level buttons and EndTutorial come through here.
    /// </summary>
    public void StartLevel(int level) {
        GameControlScript.isOnMainMenu = false;
        GameControlScript.isOnLevelSelect = false;
        LevelCreator.SetCurrentLevel(level);
        Camera.main.GetComponent<CameraScript>().LoadLevel(level);
    }

    /// <summary>
    /// Sets up a tutorial run: equips ability 1 in slot 0, turns tap shots off on a mobile bow,
    /// removes the menu's Play, Quit, Tutorial and Credits objects, and turns off head and leg
    /// hits.
    /// </summary>
    public void StartTutorial(bool firstGame) {
        GameObject.Find("AbilityControl").GetComponent<AbilityDisplayScript>().equippedAbility[0] = 1;
        if (GameObject.Find("Bow").GetComponent<BowMobileScript>()) {
            GameObject.Find("Bow").GetComponent<BowMobileScript>().SetTapShot(false);
        }
        // Resetting both counters lets the tutorial run again from its first stage.
        enemyTypeIndex = 0;
        currentTutorialDialogIndex = -1;
        isFirstGame = firstGame;
        Destroy(GameObject.Find("Play"));
        Destroy(GameObject.Find("Quit"));
        Destroy(GameObject.Find("Tutorial"));
        Destroy(GameObject.Find("Credits"));
        GameControlScript.isOnTutorial = true;
        GameControlScript.isOnMainMenu = false;
        // UpdateTutorial and EndTutorial use these cached references; only one of the two bow
        // scripts needs to be present.
        enemyCreatorScript = GameObject.Find("EnemyCreator").GetComponent<EnemyCreatorScript>();
        bowComputerScript = GameObject.Find("Bow").GetComponent<BowComputerScript>();
        bowMobileScript = GameObject.Find("Bow").GetComponent<BowMobileScript>();
        ArrowScript.canHitHead = false;
        ArrowScript.canHitLegs = false;
        // Both helpers start at the origin; UpdateTutorial parents them to the first tutorial
        // enemy and moves them onto each body part.
        ourEnemyTargetLight = Instantiate(enemyTargetLightPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        ourPointingHand = Instantiate(pointingHandPrefab, Vector3.zero, Quaternion.identity) as GameObject;

    }

    /// <summary>
    /// Runs each frame while isOnTutorial is set. A new stage starts only when the previous
    /// tutorial enemy is gone, since a destroyed Unity object compares equal to null.
    /// </summary>
    void UpdateTutorial() {
        if (ourTutorialEnemy == null) {
            // After five stages the completion popup is shown and nothing more runs.
            if (enemyTypeIndex == 5) {
                GameControlScript.isOnTutorialLevelScreen = true;
                return;
            }
            // Stage trace: the enemy made at index 0 uses body-part dialogs 0 to 2 below, and the
            // enemies made at indexes 1 to 4 each open the next dialog, 3 to 6, matching the fire,
            // ice, lightning and powerup texts.
            ourTutorialEnemy = enemyCreatorScript.CreateEnemy(enemyTypes[enemyTypeIndex],6);
            if (enemyTypeIndex != 0) {
                StartTutorialDialog();
            }
            enemyTypeIndex++;
            // The lightning stage spawns two more type 3 enemies, and each of the three loses 0.5
            // life. ourTutorialEnemy ends up pointing at the last one, so the next stage waits
            // only on that enemy.
            if (enemyTypeIndex == 4) {
                ourTutorialEnemy.GetComponent<EnemyScript>().life -= 0.5f;
                ourTutorialEnemy = enemyCreatorScript.CreateEnemy(3,6);
                ourTutorialEnemy.GetComponent<EnemyScript>().life -= 0.5f;
                ourTutorialEnemy = enemyCreatorScript.CreateEnemy(3,6);
                ourTutorialEnemy.GetComponent<EnemyScript>().life -= 0.5f;
            }
            // Once the last enemy is spawned, all three ArrowScript hit flags are turned off.
            if (enemyTypeIndex == 5) {
                ArrowScript.canHitHead = false;
                ArrowScript.canHitLegs = false;
                ArrowScript.canHitTorso = false;
            }
        }
        // At 0.2 screen widths per second, one pass from 0.7 to -0.8 takes 7.5 seconds; the first
        // pass, starting from 1.0, takes 9.
        currentScrollingMessageProgress -= 0.2f * Time.deltaTime;
        if (currentScrollingMessageProgress < -0.8f) {
            currentScrollingMessageProgress = 0.7f;
        }


        // Body-part steps on the first enemy. The else-if chain runs at most one step per frame,
        // in torso, legs, head order, each only when its ArrowScript flag is on and it has not run
        // yet.
        if (enemyTypeIndex == 1) {
			// Parenting each frame keeps the light and hand attached to the current tutorial
			// enemy.
			ourEnemyTargetLight.transform.parent = ourTutorialEnemy.transform;
			ourPointingHand.transform.parent = ourTutorialEnemy.transform;
            if (!collidersHaveBeenInstantiated[0] && ArrowScript.canHitTorso) {
                Transform torsoTransform = GameObject.Find("TorsoCollider").transform;
                ourEnemyTargetLight.transform.position = torsoTransform.position;
			    ourPointingHand.GetComponent<PointingHandScript>().SetTransform(torsoTransform);

                StartTutorialDialog();
                collidersHaveBeenInstantiated[0] = true;
				// The torso step also removes 0.5 from the enemy's life.
				ourTutorialEnemy.GetComponent<EnemyScript>().life -= 0.5f;
            }
            else if (!collidersHaveBeenInstantiated[1] && ArrowScript.canHitLegs) {
                Transform legsTransform = GameObject.Find("LegsCollider").transform;
                ourEnemyTargetLight.transform.position = legsTransform.position;
			    ourPointingHand.GetComponent<PointingHandScript>().SetTransform(legsTransform);
                ourEnemyTargetLight.GetComponent<ParticleRenderer>().renderer.material.SetColor("_TintColor", Color.yellow);
                // The legs and head steps overwrite the first hint in place, so later reads see
                // the new text and color.
                scrollingMessageColors[enemyTypeIndex-1] = Color.yellow;
                scrollingMessages[enemyTypeIndex-1] = "Hit your enemy's legs to slow him";
                StartTutorialDialog();
                collidersHaveBeenInstantiated[1] = true;
            }
            else if (!collidersHaveBeenInstantiated[2] && ArrowScript.canHitHead) {
                Transform headTransform = GameObject.Find("HeadCollider").transform;
                ourEnemyTargetLight.transform.position = headTransform.position;
			    ourPointingHand.GetComponent<PointingHandScript>().SetTransform(headTransform);
                ourEnemyTargetLight.GetComponent<ParticleRenderer>().renderer.material.SetColor("_TintColor", Color.red);
                scrollingMessageColors[enemyTypeIndex-1] = Color.red;
                scrollingMessages[enemyTypeIndex-1] = "Hit your enemy in the head for extra damage";
                StartTutorialDialog();
                collidersHaveBeenInstantiated[2] = true;
            } 
        }
        // enemyTypeIndex is at least 1 here, so stages 1 to 4 select arrow types 0 to 3; the
        // computer bow is used when present, otherwise the mobile bow.
        if (enemyTypeIndex < 5 && bowComputerScript) {
            bowComputerScript.SwitchArrowTo(enemyTypeIndex - 1, true);
        } else if (enemyTypeIndex < 5 && bowMobileScript) {
            bowMobileScript.SwitchArrowTo(enemyTypeIndex - 1, true);
        }
    }

    /// <summary>
    /// Puts the bow back on arrow 0 and turns all hit flags on again. isOnMainMenu is set true
    /// first, and StartLevel clears it again on the first-game path. A first game always goes to
    /// level 0; otherwise goToMainMenu chooses between reloading the menu scene and opening level
    /// select. SaveInfo runs last, after hasPlayedTutorial is set.
    /// </summary>
    void EndTutorial(bool goToMainMenu) {
        if (bowComputerScript) {
            bowComputerScript.SwitchArrowTo(0, true);
        } else if (bowMobileScript) {
            bowMobileScript.SwitchArrowTo(0, true);
        }
        GameControlScript.isOnTutorial = false;
        GameControlScript.isOnTutorialLevelScreen = false;
        GameControlScript.hasPlayedTutorial = true;
        ArrowScript.canHitHead = true;
        ArrowScript.canHitLegs = true;
        ArrowScript.canHitTorso = true;
        GameControlScript.isOnMainMenu = true;
        if (isFirstGame) {
            StartLevel(0);
        } else if (goToMainMenu) {
            Application.LoadLevel("MainMenu");
        } else {
            GameControlScript.isOnLevelSelect = true;
        }
        GameControlScript.SaveInfo();
    }
    void StartTutorialDialog() {
        currentTutorialDialogIndex ++;
        GameControlScript.isOnTutorialDialog = true;
    }

    public void DisplayCredits() {
        GameControlScript.isOnCreditsScreen = true;
    }
}
