using UnityEngine;

/// <summary>
/// Store item whose level mirrors GameControlScript.spikesIndex, read when Start runs.
/// </summary>
public class UpgradeSpikesButtonScript : StoreItemScript {

	// Use this for initialization
//-------------------------------------
	public override void Start () {
		hasStarted = true;
		itemIndex = GameControlScript.spikesIndex;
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
		GameControlScript.spikesIndex++;
		itemIndex++;
	}
}
