/*
 * Spawns enemy prefabs at one of three lane positions for a level pack, never using the same lane
 * twice in a row. Some spawns also get a shield attached. Start fills index-matched enemy and
 * shield arrays from the inspector fields, and CreateEnemy reads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCreatorScript : MonoBehaviour
{
	public GameObject spider;
	public GameObject golem;
	public GameObject ogre;
	public GameObject goblin;
	public GameObject troll;
	public GameObject warrior;
	public GameObject skelArcher;
	public GameObject skelGrunt;
	public GameObject skelKing;
	public GameObject skelMage;
	public GameObject skelWarrior;

	//Shields
	public GameObject woodShield;
	public GameObject metalShield;
	public GameObject silverShield;
	public GameObject beeShield;
	public GameObject goldenMetalShield;

	private GameObject[] enemies = new GameObject[11];
	/// <summary>
	/// Entries left null (0, 1, 2, 7) mean those enemies never get shields.
	/// </summary>
	private GameObject[] enemyShields = new GameObject[11];

	private float lastPersonCreatedTime;
	private float personCreationInterval;
	
	// Use this for initialization
	void Start () 
	{	
		enemies[0] = spider;
		enemies[1] = golem;
		enemies[2] = ogre;
		enemies[3] = goblin;
		enemies[4] = troll;
		enemies[5] = warrior;
		enemies[6] = skelArcher;
		enemies[7] = skelGrunt;
		enemies[8] = skelKing;
		enemies[9] = skelMage;
		enemies[10] = skelWarrior;

		enemyShields[3] = silverShield;
		enemyShields[4] = beeShield;
		enemyShields[5] = woodShield;
		enemyShields[6] = metalShield;
		enemyShields[8] = goldenMetalShield;
		enemyShields[9] = metalShield;
		enemyShields[10] = goldenMetalShield;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public GameObject CreateEnemy(int index, int level) {
		int startingTransformIndex;
		// Draws a lane 0..2 and redraws by recursion while it matches the last lane. lastRow
		// starts at 0, so the first spawn never uses lane 0.
		startingTransformIndex = Random.Range(0, 3);

		if(startingTransformIndex == lastRow) {
			return CreateEnemy(index, level);
		}
		else {
			lastRow = startingTransformIndex;
		}

		// level / 3 selects the pack's lane positions, as in the camera's level mapping; pack 6 is
		// the endless set.
		GameObject tempEnemy = (GameObject)Instantiate(enemies[index], startingTransforms[level/3][startingTransformIndex], Quaternion.identity);
		tempEnemy.GetComponent<EnemyScript>().row = startingTransformIndex;

		// Shields start after level 5, with 1 chance in (10 - level / 3). Level 6 gives
		// Random.Range(0, 8), so 1 in 8; level 12 gives 1 in 6.
		if(LevelCreator.currentLevel > 5 && Random.Range(0, 10 - LevelCreator.currentLevel/3) == 0
			&& enemyShields[index] != null) {
			GameObject tempShield = Instantiate(enemyShields[index], tempEnemy.transform.position, Quaternion.identity) as GameObject;
			// Parenting makes the shield move with the enemy and get destroyed with it.
			tempShield.transform.parent = tempEnemy.transform;
		}

		return tempEnemy;
	}
	private static Vector3[] levelOneStartingTransforms = new Vector3[]{
		new Vector3(105.67f, 17.61f, 43.1f),
		new Vector3(87.2f, 17.61f, 35.83f),
		new Vector3(69, 17.61f, 34.16f)
	};

	private static Vector3[] levelTwoStartingTransforms = new Vector3[]{
		new Vector3(103.22f, 0, 109.67f),
		new Vector3(100.22f, 0, 109.67f),
		new Vector3(106.22f, 0, 109.67f)
	};

	private static Vector3[] levelThreeStartingTransforms = new Vector3[]{
		new Vector3(91.52f, 19.71f, 47.1f),
		new Vector3(90.12f, 19.71f, 45.9f),
		new Vector3(88.98f, 19.71f, 44.75f)
	};

	private static Vector3[] levelFourStartingTransforms = new Vector3[]{
		new Vector3(298.36f, 0, 192.44f),
		new Vector3(278.0f, 0, 207.3f),
		new Vector3(267.9f, 0, 224.85f)
	};

	private static Vector3[] levelFiveStartingTransforms = new Vector3[]{
		new Vector3(5.14f, 9.88f, 13.788f),
		new Vector3(2.55f, 8.27f, 5.583f),
		new Vector3(4.04f, 8.27f, -3.41f)
	};

	private static Vector3[] levelSixStartingTransforms = new Vector3[]{
		new Vector3(87.54f, 0.41f, 79),
		new Vector3(90.5f, 0.41f, 47.23f),
		new Vector3(90.5f, 0.41f, 44.6f)
	};
	private static Vector3[] endlessLevelStartingTransforms = new Vector3[]{
		new Vector3(7.41f, 3, 44.74f),
		new Vector3(7.41f, 3f, 29.8f),
		new Vector3(7.41f, 3f, 15.4f)
	};

	/// <summary>
	/// Ordered by pack, from 0 to 6.
	/// </summary>
	private List<Vector3[]> startingTransforms = new List<Vector3[]>(){
		levelOneStartingTransforms,
		levelTwoStartingTransforms,
		levelThreeStartingTransforms,
		levelFourStartingTransforms,
		levelFiveStartingTransforms,
		levelSixStartingTransforms,
		endlessLevelStartingTransforms
	};
	                               
	/// <summary>
	/// Lane of the previous spawn, compared on the next call.
	/// </summary>
	private int lastRow;
}
