/*
 * Creates each prefab in objectsToCreate at its paired position and rotation, and gives it the
 * paired name, but only when no GameControl object exists yet. The prefab, position, rotation and
 * name arrays are indexed together.
 */
using UnityEngine;

public class GameOverheadScript : MonoBehaviour
{
	public GameObject[] objectsToCreate = new GameObject[2];
	
	private Vector3[] objectsToCreatePositions = new Vector3[] { Vector3.zero, new Vector3(40.6f, 34.71f, 34.24f)};
	private Quaternion[] objectsToCreateRotations = new Quaternion[] { Quaternion.identity, Quaternion.Euler(13.6f, 25.8f, 0)};
	private string[] objectsToCreateNames = new string[] { "GameControl", "Main Camera"};

	void Start()
	{
		//create game control if in another scene
		if (GameObject.Find(objectsToCreateNames[0])==null) {
			for (int i = 0; i < objectsToCreate.Length; i++) {
				GameObject go = Instantiate(objectsToCreate[i], objectsToCreatePositions[i],objectsToCreateRotations[i]) as GameObject;
				go.name = objectsToCreateNames[i];
			}
		}
		
	}
	
	void Update()
	{
	}
}
