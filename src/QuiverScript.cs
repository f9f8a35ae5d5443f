using UnityEngine;

/// <summary>
/// Holds the quiver arrows found by tag at start, and when the quiver is emptied it respawns a full
/// set at the recorded positions after a short delay.
/// </summary>
public class QuiverScript : MonoBehaviour {
	private bool isReloading;
	private int numberOfArrows;
	public GameObject quiverArrowPrefab;
	private float reloadStartTime;
	private Vector3[] quiverArrowPositions;
	private Quaternion[] quiverArrowRotations;
	private GameObject[] quiverArrows;	
	private float reloadTime = 0.3f;
	
	// Use this for initialization
//-------------------------------------
	void Start () {
		//DontDestroy this object
		DontDestroyOnLoad(gameObject);
		//Set the number of arrows and store the initial positions of arrows in the quiver
		quiverArrows = GameObject.FindGameObjectsWithTag("QuiverArrow");
		// Positions and rotations are captured only here, so the refill recreates exactly the
		// arrows tagged when Start ran.
		numberOfArrows = quiverArrows.Length;
		quiverArrowPositions = new Vector3[quiverArrows.Length];
		quiverArrowRotations = new Quaternion[quiverArrows.Length];
		for(int b = 0; b < quiverArrows.Length; b++)
			{
			quiverArrowPositions[b] = quiverArrows[b].transform.position;
			quiverArrowRotations[b] = quiverArrows[b].transform.rotation;
		}
	}
	//--------------------------------
	// Update is called once per frame
	//--------------------------------
	void Update () {
		// While time is slowed, but not paused, the refill wait drops from 0.3 s to 0.1 s.
		if(Time.timeScale < 1 && Time.timeScale != 0)
			reloadTime = 0.1f;
		else
			reloadTime = 0.3f;
		//If reloading, then after the proper amount of time instantiate an new quiver full of arrows
		if(isReloading && Time.time - reloadStartTime > reloadTime)
			{
			// Cleared first so each reload refills only once.
			isReloading = false;
			reloadStartTime = 0;
			
			//For every position previously stored, instantiate a quiver arrow
			for(int a = 0; a<quiverArrowPositions.Length;a++)
				{
				Instantiate(quiverArrowPrefab, quiverArrowPositions[a], quiverArrowRotations[a]);
				numberOfArrows++;
			}
			GameObject.Find("Bow").SendMessageUpwards("CreateNewArrow"); //let the bow know to create a new arrow
			}
	}
	//------------------------------------------------
	// Called when the bow asks the quiver to remove an arrow
	//-------------------------------------------------
	public void RemoveArrow()
	{
		Destroy(GameObject.FindGameObjectWithTag("QuiverArrow")); //removes the arrow from the quiver
		// A reload starts only when the count is already zero; that call does not ask the bow for
		// a new arrow.
		if(numberOfArrows != 0) //checks to see if the quiver is empty
			{
			GameObject.Find("Bow").SendMessageUpwards("CreateNewArrow");
			numberOfArrows --;
			}
		else //reloads the quiver if there are no arrows left
			Reload();
	}
	//----------------------------
	// Starts reloading the quiver - the arrows are restored at their initial positions after the reload time
	//-----------------------------------
	private void Reload()
	{
		isReloading = true;
		reloadStartTime = Time.time;
	}
}
