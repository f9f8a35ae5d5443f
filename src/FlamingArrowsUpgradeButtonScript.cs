using UnityEngine;

/// <summary>
/// Store item whose level mirrors GameControlScript.fireArrowsUpgradeIndex, read when Start runs.
/// </summary>
public class FlamingArrowsUpgradeButtonScript : StoreItemScript {

	// Use this for initialization
//-------------------------------------
	public override void Start () {
		hasStarted = true;
		itemIndex = GameControlScript.fireArrowsUpgradeIndex;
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
		// Both indexes rise together so the button shows the next level's texture and cost.
		GameControlScript.fireArrowsUpgradeIndex ++;  //permenantly upgrade the arrows
		itemIndex++;
	}
}
