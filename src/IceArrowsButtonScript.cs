using UnityEngine;

/// <summary>
/// itemIndex stays at its default 0, so every purchase charges costs[0] and can be repeated.
/// </summary>
public class IceArrowsButtonScript : StoreItemScript {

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
		//permenantly purchased, so give reusable arrows
		GameControlScript.specialArrows[1] += 5; //Can be used 5 times this is just the time 5 upgrade - Index 1 is ice arrows
	}
}
