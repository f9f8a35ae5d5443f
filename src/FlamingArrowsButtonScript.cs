using UnityEngine;

/// <summary>
/// itemIndex stays at its default 0, so every purchase charges costs[0] and can be repeated.
/// </summary>
public class FlamingArrowsButtonScript : StoreItemScript {

	// Use this for initialization
//-------------------------------------
	public override void Start () {
		hasStarted = true;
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
		// Each purchase adds 5 uses to special arrow slot 0.
		GameControlScript.specialArrows[0] += 5; //permenantly purchased, so give reusable arrows
	}
}
