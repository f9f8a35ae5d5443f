using UnityEngine;

/// <summary>
/// Store item whose level mirrors GameControlScript.doorHealthIndex, read when Start runs.
/// </summary>
public class FortifyWallsButtonScript : StoreItemScript {

	// Use this for initialization
//-------------------------------------
	public override void Start () {
		hasStarted = true;
		itemIndex = GameControlScript.doorHealthIndex;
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
		// Both indexes rise together so the next texture and cost appear.
		GameControlScript.doorHealthIndex++; //permenantly upgrade the effect
		itemIndex++;
	}
}
