using UnityEngine;

//-------------------------
// Parent class for all the individual buttons.
//--------------------
public abstract class StoreItemScript : MonoBehaviour {
/// <summary>
/// Base for store buttons. itemIndex picks the texture, cost and extra text. Textures and text have
/// 5 entries and costs have 4, so itemIndex must stay within them.
/// </summary>
public Texture[] textures = new Texture[5];
public int[] costs = new int[4];
public string[] extraText = new string[5];
protected int itemIndex;

protected bool hasStarted;

	// Use this for initialization
	public abstract void Start ();
	/// <summary>
	/// Lets the store GUI run the subclass Start when the item's tab is first shown.
	/// </summary>
	public void StartMyChild()
	{
		Start();
	}
	//-------------------
	// Update is called once per frame
	//--------------------
	void Update () {
	}
	//---------------------------------------------------------
	// Gets called when the store gui presses the button - purchases item if the player has enough coins
	//------------------------------------------------------
	public bool Purchase()
	{
		// Coins are taken before PurchaseSpecific raises the level, and the result is saved
		// afterwards.
		if(itemIndex < 4 && GameControlScript.coins >= costs[itemIndex])
			{
			GameControlScript.coins -= costs[itemIndex];
			PurchaseSpecific(); //do the purchase
			GameControlScript.SaveInfo();
			return true;
		}
		return false;
	}
	//-------------------------------------------
	//Returns the main button texture
	//---------------------------------------
	public Texture GetTexture()
	{
		return textures[itemIndex];
	}
	//--------------------------
	//Return the info text
	//--------------------
	public string GetExtraText()
	{
		// A missing text shows as an empty label.
		if(extraText[itemIndex] == null)
			return "";
		else
			return extraText[itemIndex];
	}
	//-----------------------
	//Returns the cost
	//---------------------
	public string GetCostText()
	{
		// A zero cost shows no cost line; 1500 shows as "Cost: 1,500" with thousands grouping.
		if(costs[itemIndex] == 0)
			return "";
		else
			return "Cost: " + string.Format("{0:n0}",costs[itemIndex]);
	}
	//-----
	//Returns if the button has been drawn
	//---------
	public bool Started()
	{
		return hasStarted;
	}
	//-----------
	// Returns the index (GUI specific)
	//--------
	public int GetItemIndex()
	{
		return itemIndex;
	}
	//--------------------------
	//Performs an action when purchased - specific to each type (ex: weapons,abilities, defensives)
	//---------------------------
	public abstract void PurchaseSpecific();
}
