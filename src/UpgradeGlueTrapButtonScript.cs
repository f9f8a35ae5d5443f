using UnityEngine;

/// <summary>
/// Store item whose level mirrors GameControlScript.glueIndex, read when Start runs.
/// </summary>
public class UpgradeGlueTrapButtonScript : StoreItemScript {

	// Use this for initialization
//-------------------------------------
	public override void Start () {
		hasStarted = true;
		itemIndex = GameControlScript.glueIndex;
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
		GameControlScript.glueIndex++;
		itemIndex++;
	}
}
