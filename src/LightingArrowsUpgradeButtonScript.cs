using UnityEngine;

/// <summary>
/// Store item whose level mirrors GameControlScript.lightningArrowsUpgradeIndex, read when Start
/// runs.
/// </summary>
public class LightingArrowsUpgradeButtonScript : StoreItemScript {

	// Use this for initialization
//-------------------------------------
	public override void Start () {
		hasStarted = true;
		itemIndex = GameControlScript.lightningArrowsUpgradeIndex;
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
		GameControlScript.lightningArrowsUpgradeIndex ++; //permenantly upgrade the arrows
		itemIndex++;
	}
}
