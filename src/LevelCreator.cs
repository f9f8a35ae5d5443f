/*
 * Runs each level's enemy wave from fixed per-level tables, tracks progress and combat stats, and
 * draws the progress bar and the end-of-level results screen. StartNextLevel resets the stats and
 * picks the level's tables. It also marks the "rush" points where three consecutive spawn gaps add
 * up to 5 seconds or less. While a level is playing, Update drives UpdateLevel, which spawns
 * enemies through EnemyCreatorScript on a timer and calls LevelWon once all enemies are spawned
 * and none tagged "Enemy" remain. Level 18 is an endless mode that spawns random enemy types at
 * shrinking random intervals.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCreator : MonoBehaviour {
	/// <summary>
	/// Zero-based level index: -1 means no level has been chosen and UpdateLevel does nothing, and
	/// 18 selects the endless mode.
	/// </summary>
	public static int currentLevel = -1;
	/// <summary>
	/// Enemies still to spawn; the index of the next entry in the level tables is
	/// maxEnemiesToCreate - enemiesToCreate.
	/// </summary>
	private int enemiesToCreate;
	private int maxEnemiesToCreate;
	/// <summary>
	/// Index of the next entry in currentLevelRushProgresses whose popup has not been shown yet, so
	/// each rush is announced once and in order.
	/// </summary>
	private int rushIndex;
	private int coinsToAward;
	
	/// <summary>
	/// Time.time at level start; timeToDeployEnemy is measured in seconds from this point.
	/// </summary>
	private float timeLevelStarted;
	/// <summary>
	/// Fraction of the scheduled enemies already spawned, from 0 to 1, used for the bar and for
	/// triggering rush popups.
	/// </summary>
	private float progress;
	/// <summary>
	/// Seconds after timeLevelStarted at which the next enemy is due; each spawn pushes it forward
	/// by that enemy's interval.
	/// </summary>
	private float timeToDeployEnemy;
	private int[] currentTimeCreationIntervals;
	private int[] currentEnemyTypes;
	public Font arial;
	public Font agentOrange;
	public Texture barEmptyTexture;
	public Texture barFullTexture;
	public Texture rushTexture;
	private bool levelInfoHasBeenSet;
	/// <summary>
	/// Chooses the win or defeat text and the Continue or Retry button on the results screen;
	/// LevelWon and LevelLost set it.
	/// </summary>
	private static bool gameWon;
	/// <summary>
	/// Per-level counters that other scripts can update; StartNextLevel zeroes them.
	/// </summary>
	public static int headshots;
	public static int enemiesHit;
	public static int arrowsShot;
	public static int coinsGenerated;
	public static int coinsCollected;
	
	/// <summary>
	/// Each level has two parallel tables: the enemy type ids passed to CreateEnemy (0 to 10, the
	/// same range the endless level draws from), and the seconds to wait after that enemy before
	/// the next one.
	/// </summary>
	private static int[] levelOneEnemyTypes = {5, 2, 4, 3};
	/// <summary>
	/// Level one spawns type 5 at just over 1 s, type 2 at 16 s, type 4 at 26 s and type 3 at 31 s;
	/// the last interval is never waited on.
	/// </summary>
	private static int[] levelOneTimeCreationIntervals = {15, 10, 5, 0};
	
	private static int[] levelTwoEnemyTypes = {5, 4, 3, 2, 0, 0, 7};
	private static int[] levelTwoTimeCreationIntervals = {2, 10, 2, 7, 3, 1, 5};
	
	private static int[] levelThreeEnemyTypes = {10, 7, 6, 8, 9};
	private static int[] levelThreeTimeCreationIntervals = {9, 8, 7, 6, 5};
	
	private static int[] levelFourEnemyTypes = {3, 2, 4, 5, 3, 2, 4, 5, 3, 2};
	private static int[] levelFourTimeCreationIntervals = {0, 15, 15, 14, 0, 0, 0, 13, 12, 0};
	
	private static int[] levelFiveEnemyTypes = {3, 0, 4, 5, 2, 0, 9, 7, 0, 10};
	private static int[] levelFiveTimeCreationIntervals = {1, 0, 7, 3, 10, 0, 3, 1, 2, 0};
	
	private static int[] levelSixEnemyTypes = {10, 0, 7, 6, 9, 8, 0, 0, 10, 7, 7, 8};
	/// <summary>
	/// When the two tables differ in length, as here with 12 types and 11 intervals, only the
	/// shorter length is used, so this level spawns 11 enemies.
	/// </summary>
	private static int[] levelSixTimeCreationIntervals = {1, 10, 5, 10, 3, 1, 1, 10, 9, 8, 7};
	
	private static int[] levelSevenEnemyTypes = {2, 4, 0, 0, 5, 4, 5, 0, 3, 2, 4, 5, 3, 0};
	private static int[] levelSevenTimeCreationIntervals = {0, 3, 1, 7, 3, 3, 1, 12, 1, 1, 3, 5, 3, 3};
	
	private static int[] levelEightEnemyTypes = {3, 4, 5, 8, 2, 3, 5, 7, 0, 0, 7, 9, 10, 5, 6, 4, 6};
	private static int[] levelEightTimeCreationIntervals = {3, 3, 3, 5, 10, 2, 2, 4, 1, 1, 3, 6, 10, 5, 7, 7, 5};
	
	private static int[] levelNineEnemyTypes = {7, 7, 10, 0, 9, 6, 8, 0, 7, 9, 6, 
												7, 0, 0, 8, 9, 10, 0, 6, 7, 9, 6, 7};
	private static int[] levelNineTimeCreationIntervals = {1, 5, 1, 8, 3, 1, 1, 5, 10, 6, 6, 
															6, 6, 1, 1, 5, 3, 2, 2, 1, 3, 4, 4, 4, 4};
	
	private static int[] levelTenEnemyTypes = {4, 4, 0, 1, 3, 5, 0, 2, 4, 3, 5, 
												0, 0, 3, 5, 1, 2, 4, 3, 0, 5, 4, 3, 0, 1, 5, 4, 3};
	private static int[] levelTenTimeCreationIntervals = {2, 1, 5, 4, 2, 2, 1, 10, 0, 2, 2,
															5, 2, 2, 2, 7, 3, 2, 1, 8, 3, 3, 3, 10, 3, 4, 2, 0};	
	
	private static int[] levelElevenEnemyTypes = {0, 0, 4, 7, 5, 6, 9, 1, 3, 5, 7, 10,
													0, 6, 4, 2, 9, 5, 3, 0, 7, 1, 7, 8, 6, 5, 4, 8,
													0, 0, 3, 2, 9, 7};
	private static int[] levelElevenTimeCreationIntervals = {1, 1, 1, 8, 2, 3, 0, 8, 5, 2, 1, 2,
															7, 4, 3, 9, 5, 4, 6, 8, 1, 3, 1, 9, 7, 5, 
															4, 4, 4, 4, 4, 2, 5, 2, 3};
	
	private static int[] levelTwelveEnemyTypes = {7, 10, 9, 0, 8, 0, 6, 7, 7, 6, 10, 8,
													0, 6, 0, 7, 0, 10, 8, 10, 6, 7, 9, 10,
													6, 7, 9, 10, 0, 7, 8, 7, 0, 6, 7, 9, 10,
													0, 6, 7};
	private static int[] levelTwelveTimeCreationIntervals = {3, 3, 5, 1, 1, 9, 4, 3, 2, 6, 2, 1,
															2, 5, 2, 1, 2, 3, 6, 3, 3, 6, 3, 3, 3, 6, 
															3, 1, 1, 6, 3, 1, 2, 5, 2, 2, 2, 6, 2, 2, 2};
	
	private static int[] levelThirteenEnemyTypes = {5, 5, 4, 3, 0, 0, 2, 1, 5, 0, 4, 0, 4, 3, 2, 5, 4, 0, 1, 5, 3, 0, 4,
													5, 2, 3, 4, 5, 0, 3, 4, 0, 5, 1, 2, 3, 4, 3, 5, 0, 5, 0, 2, 3, 4, 1};
	private static int[] levelThirteenTimeCreationIntervals = {1, 1, 3, 1, 1, 3, 3, 5, 2, 2, 2, 4, 3, 3, 
																2, 2, 4, 2, 2, 4, 3, 3, 3, 1, 1, 3, 4, 2, 2, 
																3, 1, 2, 3, 5, 2, 3, 2, 5, 2, 2, 2, 4, 2, 1, 1, 3};
	
	private static int[] levelFourteenEnemyTypes = {0, 4, 7, 6, 3, 5, 10, 8, 1, 2, 0, 6, 4, 10, 5, 0, 0, 6, 7, 3, 5, 4, 
													8, 0, 9, 0, 6, 1, 3, 4, 7, 5, 0, 2, 6, 9, 1, 3, 5, 4, 7, 8, 3, 
													2, 5, 0, 0, 9, 6, 1, 4, 3, 5, 9, 7, 0, 7, 0};
	private static int[] levelFourteenTimeCreationIntervals = {2, 2, 1, 2, 2, 3, 2, 3, 2, 3, 2, 1, 3, 1, 2, 3, 1, 1, 2, 1, 2,
																1, 2, 4, 1, 2, 1, 4, 2, 2, 2, 2, 4, 2, 1, 2, 4, 3, 3, 0, 
																1, 5, 2, 2, 4, 3, 1, 4, 0, 1, 2, 4, 2, 2, 3, 3, 1, 3};
	
	private static int[] levelFifteenEnemyTypes = {8, 10, 7, 0, 7, 0, 9, 7, 6, 10, 7, 9, 0, 7, 6, 
													0, 7, 8, 7, 10, 9, 0, 0, 6, 7, 9, 10, 8, 10, 7, 
													6, 0, 6, 9, 8, 10, 8, 0, 7, 0, 7, 6, 9, 10, 7, 
													0, 6, 7, 8, 0, 9, 7, 0, 10, 7, 0, 6, 7, 0, 8, 10};
	private static int[] levelFifteenTimeCreationIntervals = {3, 2, 2, 1, 2, 3,
															2, 1, 2, 3, 2, 1, 2, 3, 
															2, 1, 2, 3, 2, 1, 2, 3,
															2, 1, 2, 3, 2, 1, 2, 1, 
															2, 3, 3, 4, 5, 4, 2, 3, 
															3, 2, 3, 2, 1, 3, 3, 2, 
															1, 2, 3, 2, 1, 2, 3, 2, 
															1, 2, 3, 2, 1, 2, 3, 2, 1};
	
	private static int[] levelSixteenEnemyTypes = {2, 5, 0, 3, 0, 4, 1, 2, 3, 4, 0, 4, 3, 5, 1, 0, 3, 2, 
													4, 0, 5, 3, 4, 1, 0, 3, 2, 5, 0, 5, 4, 1, 3, 4, 0, 
													5, 0, 3, 0, 4, 0, 2, 5, 3, 1, 4, 0, 4, 0, 5, 3, 2, 
													0, 4, 1, 0, 5, 3, 2, 4, 0, 5, 3, 0, 4, 1, 2, 2, 3, 
													2, 4, 5, 0, 0, 0, 3, 4, 1, 2, 0, 4, 0, 3};
	private static int[] levelSixteenTimeCreationIntervals = {1, 1, 1, 3, 2, 5, 3, 2, 1, 2, 5, 2, 1, 2, 3, 
																2, 1, 2, 5, 2, 1, 2, 3, 2, 1, 2, 3, 2, 
																1, 2, 5, 2, 1, 2, 3, 2, 1, 2, 5, 2, 1, 
																2, 3, 2, 1, 2, 5, 2, 1, 2, 3, 2, 1, 2, 
																3, 2, 1, 2, 5, 2, 1, 2, 3, 2, 1, 2, 5, 
																5, 1, 2, 3, 2, 1, 2, 3, 2, 1, 2, 3, 2, 1, 2, 3};
	
	private static int[] levelSeventeenEnemyTypes = {0, 4, 7, 6, 3, 5, 10, 8, 1, 2, 0, 6, 4, 10, 5, 0, 0, 6, 7, 
													3, 5, 4, 8, 0, 9, 0, 6, 1, 3, 4, 7, 5, 0, 2, 6, 9, 1, 3, 
													5, 4, 7, 8, 3, 2, 5, 0, 0, 9, 6, 1, 4, 3, 5, 9, 7, 0, 7, 
													0, 0, 4, 7, 6, 3, 5, 10, 8, 1, 2, 0, 6, 4, 10, 5, 0, 0, 6, 
													7, 3, 5, 4, 8, 0, 9, 0, 6, 1, 3, 4, 7, 5, 0, 2, 6, 9, 1, 3,
													5, 4, 7, 8, 3, 2, 5, 0, 0, 9, 6, 1, 4, 3, 5, 9, 7, 0, 7, 0};
	private static int[] levelSeventeenTimeCreationIntervals = {0, 0, 0, 3, 2, 4, 3, 2, 0, 2, 4, 2, 0, 2, 1, 2, 0, 2, 4, 
																2, 0, 2, 1, 2, 0, 2, 1, 2, 0, 2, 4, 2, 0, 2, 1, 2, 0, 2, 
																4, 2, 0, 2, 1, 2, 0, 2, 4, 2, 0, 2, 1, 2, 0, 2, 1, 2, 0, 
																2, 4, 2, 0, 2, 1, 2, 0, 2, 4, 4, 0, 2, 1, 2, 0, 2, 1, 2, 
																0, 2, 3, 2, 0, 2, 3, 1, 1, 1, 3, 2, 4, 3, 2, 1, 2, 4, 2, 
																0, 2, 3, 2, 0, 2, 4, 2, 0, 2, 3, 2, 0, 2, 3, 2, 0, 2, 4, 
																2, 2, 0, 2, 3, 2, 0, 2, 4, 2};
	
	private static int[] levelEighteenEnemyTypes = {8, 10, 7, 0, 7, 0, 9, 7, 6, 10, 7, 9, 0, 7, 6, 
													0, 7, 8, 7, 10, 9, 0, 0, 6, 7, 9, 10, 8, 10, 7, 
													6, 0, 6, 9, 8, 10, 8, 0, 7, 0, 7, 6, 9, 10, 7, 
													0, 6, 7, 8, 0, 9, 7, 0, 10, 7, 0, 6, 7, 0, 8, 10,
													8, 10, 7, 0, 7, 0, 9, 7, 6, 10, 7, 9, 0, 7, 6, 
													0, 7, 8, 7, 10, 9, 0, 0, 6, 7, 9, 10, 8, 10, 7, 
													6, 0, 6, 9, 8, 10, 8, 0, 7, 0, 7, 6, 9, 10, 7, 
													0, 6, 7, 8, 0, 9, 7, 0, 10, 7, 0, 6, 7, 0, 8, 10};
	private static int[] levelEighteenTimeCreationIntervals = {0, 0, 0, 3, 2, 4, 2, 2, 0, 2, 4, 2, 0, 2, 1, 2, 0, 2, 4, 2, 0, 2, 1, 2, 0, 
																2, 1, 2, 0, 2, 4, 2, 0, 2, 1, 2, 0, 2, 4, 2, 0, 2, 1, 2, 0, 2, 4, 2, 
																0, 2, 1, 2, 0, 2, 1, 2, 0, 2, 3, 2, 0, 2, 1, 2, 0, 2, 3, 3, 0, 2, 1, 
																1, 0, 1, 1, 1, 0, 1, 3, 1, 0, 1, 2, 1, 1, 1, 2, 1, 4, 2, 1, 1, 2, 4, 
																2, 1, 2, 2, 2, 1, 2, 4, 2, 1, 2, 2, 2, 1, 2, 3, 2, 1, 2, 3, 2, 2, 1, 
																2, 3, 2, 1, 2, 3, 2};
	
	/// <summary>
	/// Indexed by currentLevel; the 18 entries cover levels 0 to 17, so level 18 never reads these
	/// lists.
	/// </summary>
	private List<int[]> enemyTypes = new List<int[]>
	{
		levelOneEnemyTypes,
		levelTwoEnemyTypes,
		levelThreeEnemyTypes,
		levelFourEnemyTypes,
		levelFiveEnemyTypes,
		levelSixEnemyTypes,
		levelSevenEnemyTypes,
		levelEightEnemyTypes,
		levelNineEnemyTypes,
		levelTenEnemyTypes,
		levelElevenEnemyTypes,
		levelTwelveEnemyTypes,
		levelThirteenEnemyTypes,
		levelFourteenEnemyTypes,
		levelFifteenEnemyTypes,
		levelSixteenEnemyTypes,
		levelSeventeenEnemyTypes,
		levelEighteenEnemyTypes
	};
	private List<int[]> timeCreationIntervals = new List<int[]>
	{
		levelOneTimeCreationIntervals,
		levelTwoTimeCreationIntervals,
		levelThreeTimeCreationIntervals,
		levelFourTimeCreationIntervals,
		levelFiveTimeCreationIntervals,
		levelSixTimeCreationIntervals,
		levelSevenTimeCreationIntervals,
		levelEightTimeCreationIntervals,
		levelNineTimeCreationIntervals,
		levelTenTimeCreationIntervals,
		levelElevenTimeCreationIntervals,
		levelTwelveTimeCreationIntervals,
		levelThirteenTimeCreationIntervals,
		levelFourteenTimeCreationIntervals,
		levelFifteenTimeCreationIntervals,
		levelSixteenTimeCreationIntervals,
		levelSeventeenTimeCreationIntervals,
		levelEighteenTimeCreationIntervals
	};
	
	/// <summary>
	/// Screen rectangles of the rush markers drawn on top of the progress bar.
	/// </summary>
	private List<Rect> currentLevelRushRects = new List<Rect>();
	/// <summary>
	/// Progress fractions at which each rush begins, in ascending order, matching
	/// currentLevelRushRects entry for entry.
	/// </summary>
	private List<float> currentLevelRushProgresses;
	
	private EnemyCreatorScript enemyCreator;
	/// <summary>
	/// Upper bound in seconds of the random spawn gap in endless mode; it shrinks over time.
	/// </summary>
	private float spawnMax = 15f;

	void Awake()
	{
		// Keeps this object and its level state alive across scene loads, such as the return to
		// "MainMenu"; an object named "EnemyCreator" must exist when Awake runs.
		DontDestroyOnLoad(gameObject);
		enemyCreator = GameObject.Find("EnemyCreator").GetComponent<EnemyCreatorScript>();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		if(GameControlScript.isPlaying)
		{
			UpdateLevel();
		}
		// For example, 10 scheduled enemies with 6 still to spawn gives (10 - 6) / 10 = 0.4.
		progress = (float) (maxEnemiesToCreate - enemiesToCreate) / (float)maxEnemiesToCreate;
	}
	
	void OnGUI()
	{
		float screenX = Screen.width;
		float screenY = Screen.height;
		
		
		
		// Results screen: a stats box, the outcome title drawn over the same rectangle, and two
		// buttons laid out as fractions of that box.
		if(GameControlScript.isOnLevelScreen)
		{
			Rect textBox = new Rect(screenX * 0.25f, screenY * 0.2f, screenX * 0.5f, 0.6f * screenY);
			GUIStyle levelStatStyle = new GUIStyle();
			levelStatStyle.font = arial;
			levelStatStyle.fontSize = (int) (0.03f * screenX);
			levelStatStyle.normal.textColor = Color.white;
			levelStatStyle.normal.background = GameControlScript.backgroundBoxTexture;
			levelStatStyle.alignment = TextAnchor.MiddleLeft;
			levelStatStyle.contentOffset = new Vector2(0.02f * screenX, 0);
			
			
			
			string levelText = "";
			
			levelText += "Headshots: " + headshots;
			
			float hitPercentage;
			// Guards against dividing by zero when no arrows were shot; 3 hits from 4 arrows shows
			// as 75.00 percent.
			if(arrowsShot != 0)
			{
				hitPercentage = (float)enemiesHit / (float)arrowsShot;
			}
			else
			{
				hitPercentage = 0;
			}
			levelText += "\nHit Percentage: "+ string.Format("{0:P2}",hitPercentage);
			levelText += "\nCoins Collected: " + string.Format("{0:n0}", coinsCollected);
			// The generated-coins line appears only when nonzero, and the box grows by 20% to make
			// room for it.
			if(coinsGenerated != 0)
			{
				levelText += "\nCoins Generated: " + string.Format("{0:n0}", coinsGenerated);
				textBox.height *= 1.2f;
			}
			levelText += "\nCoins Awarded: " + string.Format("{0:n0}", coinsToAward);
			levelText += "\nTotal Coins Gained: " + string.Format("{0:n0}", coinsCollected + coinsGenerated + coinsToAward);
			
			
			GUI.Box(textBox, new GUIContent(levelText), levelStatStyle);
			
			GUIStyle levelOutcomeStyle = new GUIStyle();
			levelOutcomeStyle.alignment = TextAnchor.UpperCenter;
			levelOutcomeStyle.font = agentOrange;
			levelOutcomeStyle.fontSize = (int) (0.035f * screenX);
			levelOutcomeStyle.contentOffset = new Vector2(0, 0.03f * screenY);
			
			if(gameWon)
			{
				levelOutcomeStyle.normal.textColor = Color.green;
				levelText = "Level Complete";
			}
			else
			{
				levelOutcomeStyle.normal.textColor = Color.red;
				levelText = "Defeat";
			}
			
				
			GUI.Label(textBox, new GUIContent(levelText), levelOutcomeStyle);
			
			// GetStyle returns the skin's own Button style, so these font and size changes also
			// apply to other buttons drawn with this skin.
			GUIStyle buttonStyle = GUI.skin.GetStyle("Button");
			buttonStyle.alignment = TextAnchor.MiddleCenter;
			buttonStyle.font = agentOrange;
			buttonStyle.fontSize = (int) (0.025f * screenX);
			
			Rect buttonLeft = new Rect(textBox.xMin + textBox.width * 0.05f, textBox.yMin + textBox.height * 0.8f, textBox.width * 0.4f, textBox.height * 0.15f);
			string leftBox;
			int levelIncrement;
			if(gameWon)
			{
				levelIncrement = 1;
				leftBox = "Continue";
			}
			else
			{
				levelIncrement = 0;
				leftBox = "Retry";
			}
			
			// Continue advances currentLevel by 1 and Retry keeps it; the "c" key does the same as
			// clicking, then the flow moves to ability selection.
			if(GUI.Button(buttonLeft, new GUIContent(leftBox), buttonStyle) || Input.GetKeyDown("c"))
			{
				currentLevel += levelIncrement;
				Camera.main.GetComponent<CameraScript>().LoadLevel(currentLevel);
				GameControlScript.isOnLevelScreen = false;
				GameControlScript.isOnAbilitySelect = true;
			}
			buttonStyle.fontSize = (int) (0.028f * screenX);
			Rect buttonRight = new Rect(textBox.xMax - textBox.width * 0.45f, textBox.yMin + textBox.height * 0.8f, textBox.width * 0.4f, textBox.height * 0.15f);
			// Loads the main menu scene; this object survives the load because of
			// DontDestroyOnLoad.
			if(GUI.Button(buttonRight, new GUIContent("Menu"), buttonStyle))
			{
				Application.LoadLevel("MainMenu");
				GameControlScript.isOnLevelScreen = false;
				GameControlScript.isOnMainMenu = true;
			}
		}
		else if(GameControlScript.isPlaying && levelInfoHasBeenSet)
		{
			
			// Draws the empty bar across the full width, then overlays the full texture only up to
			// the current progress.
			GUI.DrawTexture(new Rect(screenX * 0.3f, screenY * 0.00f, screenX * 0.4f, screenY * 0.1f), barEmptyTexture);
			
			// The group clips its contents to a width of progress times the bar width, so the full
			// texture is cropped rather than squashed; at 0.4 progress, 40% of it shows.
			GUI.BeginGroup(new Rect(screenX * 0.3f, screenY * 0.00f, screenX * 0.4f * Mathf.Clamp01(progress), screenY * 0.1f));
			
			
			GUI.DrawTexture(new Rect(0, 0, screenX * 0.4f, screenY * 0.1f), barFullTexture);
			
			GUI.EndGroup();
			
			// Rush markers are placed once in StartNextLevel using the screen size at that moment.
			for(int i = 0; i < currentLevelRushRects.Count; i++)
			{
				GUI.DrawTexture(currentLevelRushRects[i], rushTexture);
			}
		}
	}
	
	/// <summary>
	/// Moves currentLevel by increment, resets the stats and spawn timer, and for levels 0 to 17
	/// loads the tables and precomputes rush points.
	/// </summary>
	public void StartNextLevel(int increment)
	{
		currentLevel += increment;
		// LightControlScript.StartLevel calls back into StartNextLevel(0), so on an increment of 1
		// the reset and setup run twice, the inner call first; passing 0 there keeps the call from
		// recursing again.
		if(increment == 1)
		{
			GameObject.Find("Directional light").GetComponent<LightControlScript>().StartLevel();
		}
		coinsGenerated = 0;
		coinsCollected = 0;
		enemiesHit = 0;
		arrowsShot = 0;
		headshots = 0;
		coinsToAward = 0;
		levelInfoHasBeenSet = false;
		timeLevelStarted = Time.time;
		timeToDeployEnemy = 1;
		spawnMax = 15f;
		
		
		// Endless mode shows its own banner and leaves levelInfoHasBeenSet false, so no progress
		// bar or rush markers are drawn for it.
		if(currentLevel == 18)
		{
			CreatePopupText("Endless Level", 2.5f, 2f, 1.5f, Color.white);
		}
		else
		{
			// Green and blue fall by 1/20 per level, so the banner turns redder as levels rise:
			// level index 10 gives (1, 0.5, 0.5).
			CreatePopupText("Level " + (currentLevel + 1) + "!", 2.5f, 2f, 1.5f, new Color(1f, 1f - (currentLevel / 20f), 1f - (currentLevel / 20f)));
			
			
			
			currentEnemyTypes = enemyTypes[currentLevel];
			currentTimeCreationIntervals = timeCreationIntervals[currentLevel];
			
			currentLevelRushRects = new List<Rect>();
			currentLevelRushProgresses = new List<float>();
			
			levelInfoHasBeenSet = true;
			
			// The spawn count is the shorter of the two tables, so neither table is read past its
			// end.
			enemiesToCreate = Mathf.Min(currentEnemyTypes.Length, currentTimeCreationIntervals.Length);
			maxEnemiesToCreate = enemiesToCreate;
			rushIndex = 0;
			
			
			// A rush starts at enemy i when the gaps at i-2, i-1 and i sum to 5 s or less, and
			// lies more than 0.1 progress beyond the previous rush; starting at -1 lets the first
			// candidate pass. Level four's gaps {0,15,15,14,0,0,0,13,12,0} give a single rush at i
			// = 6, progress 0.6.
			float lastRushStart = -1f;
			for(int i = 2; i < maxEnemiesToCreate; i++)
			{
				float currentTimeCreatedIn = currentTimeCreationIntervals[i-2] + currentTimeCreationIntervals[i-1] + currentTimeCreationIntervals[i];
				float progressThere = (float)i / (float)maxEnemiesToCreate;
				if(currentTimeCreatedIn <= 5f && progressThere - lastRushStart > 0.1f)
				{
					// The marker's x is the bar's left edge plus the rush fraction of the bar
					// width: at 0.6 that is 0.3W + 0.24W = 0.54W.
					currentLevelRushRects.Add(new Rect(Screen.width * 0.3f + ((float)i / (float) maxEnemiesToCreate) * (Screen.width * 0.4f), 0, Screen.width * 0.05f, Screen.height * 0.1f));
					currentLevelRushProgresses.Add(progressThere);
					lastRushStart = progressThere;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs each frame while playing, handling endless spawning, or scheduled spawning plus the win
	/// check and rush popups.
	/// </summary>
	void UpdateLevel()
	{
		if(currentLevel == 18)
		{
			// spawnMax drops by 0.01 per second, so the average gap of spawnMax / 2 starts at 7.5
			// s and slowly shortens; endless mode has no win check.
			spawnMax -= 0.01f * Time.deltaTime;
			if(Time.time - timeLevelStarted > timeToDeployEnemy)
			{
				// The integer Random.Range excludes its upper bound, so types 0 to 10 are picked.
				enemyCreator.CreateEnemy(Random.Range(0, 11), currentLevel);
				
				timeToDeployEnemy += Random.Range(0f, spawnMax);
			}
		}
		else if(currentLevel != -1 && levelInfoHasBeenSet)
		{
			// At most one enemy spawns per frame, so zero-second gaps produce spawns on
			// consecutive frames.
			if(enemiesToCreate != 0 && Time.time - timeLevelStarted > timeToDeployEnemy)
			{
				enemyCreator.CreateEnemy(currentEnemyTypes[maxEnemiesToCreate - enemiesToCreate], currentLevel);
				
				timeToDeployEnemy += currentTimeCreationIntervals[maxEnemiesToCreate - enemiesToCreate];
				enemiesToCreate--;
			}
			
			// If the field is cleared early, the timer jumps to the current elapsed time so the
			// next enemy comes on the following frame instead of waiting out the gap; if nothing
			// is left to spawn, the level is won.
			if(GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
			{
				if(enemiesToCreate == 0)
				{
					LevelWon();
				}
				else
				{
					timeToDeployEnemy = Time.time - timeLevelStarted;
				}
			}
			
			// Shows the rush popup once progress reaches the next rush fraction, then moves to the
			// next rush.
			if(levelInfoHasBeenSet && rushIndex < currentLevelRushProgresses.Count && currentLevelRushProgresses[rushIndex] <= progress)
			{
				CreatePopupText("Rush\nIncoming!", 3.6f, 2f, 1.5f, new Color(.48f, .086f, .086f));
				rushIndex++;
			}
		}
	}
	/// <summary>
	/// Spawns the popup prefab at the origin, configures its timing, depth range and text before
	/// Center is called, and tints its material.
	/// </summary>
	void CreatePopupText(string text, float startZ, float endZ, float time, Color color)
	{
		GameObject textObject = (GameObject)Instantiate(popupTextPrefab, Vector3.zero, Quaternion.identity);
		PopupTextScript popup = textObject.GetComponent<PopupTextScript>();
		popup.textTime = time;
		popup.startZ = startZ;
		popup.endZ = endZ;
		popup.text = text;
		popup.Center();
		textObject.renderer.material.color = color;
	}
	/// <summary>
	/// The reward is 100 + (level index + 1)^3.3, truncated: level index 0 gives 101 and index 1
	/// gives 109 (2^3.3 is about 9.85).
	/// </summary>
	void LevelWon()
	{
		coinsToAward = (int)(100 + Mathf.Pow(currentLevel + 1, 3.3f));
		GameControlScript.isOnLevelScreen = true;
		gameWon = true;
		GameControlScript.coins += coinsToAward + coinsGenerated;
		GameControlScript.SaveInfo();
		
		
		// Unlocks the next level only when the furthest-reached level is won; replaying an earlier
		// level leaves levelReachedIndex alone.
		if(GameControlScript.levelReachedIndex == currentLevel)
		{
			GameControlScript.levelReachedIndex++;
			GameControlScript.SaveInfo();
		}
	}
	
	

    /// <summary>
    /// Static so other scripts can end the level; generated coins are kept on defeat, and every
    /// "Enemy"-tagged object is cleared.
    /// </summary>
    public static void LevelLost()
    {
        GameControlScript.coins += coinsGenerated;
        GameControlScript.isOnLevelScreen = true;
        gameWon = false;
        GameControlScript.DestroyAll("Enemy");
    }

    /// <summary>
    /// Sets the index directly; StartNextLevel then adds its increment to this value.
    /// </summary>
    public static void SetCurrentLevel(int level)
    {
        currentLevel = level;
    }

    /// <summary>
    /// Must be assigned in the inspector; CreatePopupText instantiates it for the level and rush
    /// banners.
    /// </summary>
    public GameObject popupTextPrefab;
}
