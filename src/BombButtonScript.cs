using UnityEngine;

/// <summary>
/// Store item whose level mirrors GameControlScript.bombIndex; buying it adds an ability level.
/// </summary>
public class BombButtonScript : StoreItemScript {
	private AbilityControllerScript abilities; //link to make a new ability button

	// Use this for initialization
//-------------------------------------
	public override void Start () {
		hasStarted = true;
		abilities = GameObject.Find("AbilityControl").GetComponent<AbilityControllerScript>();
		itemIndex = GameControlScript.bombIndex;
	}
	//--------------------------------
	// Update is called once per frame
	//--------------------------------
	void Update () {
	
	}
	//-------------------------------------------
	// What happens when the button is purchased
	//---------------------------------------
	public override void PurchaseSpecific()
	{
		// Both indexes rise together so the button moves to the next texture and cost.
		itemIndex++;
		GameControlScript.bombIndex++;
		abilities.DetermineLevels(); //creates a new ability button
	}
}
