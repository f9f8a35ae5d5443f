using UnityEngine;

/// <summary>
/// Store item whose level mirrors GameControlScript.slowTimeIndex; buying it adds an ability level.
/// </summary>
public class SlowTimeButtonScript1 : StoreItemScript {
	private AbilityControllerScript abilities;

	// Use this for initialization
//-------------------------------------
	public override void Start () {
		hasStarted = true;
		abilities = GameObject.Find("AbilityControl").GetComponent<AbilityControllerScript>();
		itemIndex = GameControlScript.slowTimeIndex;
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
		// Both indexes rise together so the button shows the next level.
		itemIndex++;
		GameControlScript.slowTimeIndex ++;
		abilities.DetermineLevels(); //creates a new ability button
	}
}
