/*
 * Keeps a shield placed between its parent and the main camera and facing the camera, and lets
 * arrow hits wear its life down from 1 until Update destroys it. Each counted hit starts a 0.3
 * second cooldown, shows a gray "Blocked" popup and plays a sound unless effects are muted.
 */
using UnityEngine;

public class ShieldScript : MonoBehaviour {
	public AudioClip shieldBang;
	public GameObject popupTextPrefab;
	private float life = 1;
	private bool canBeShot = true;
	
	private Quaternion adjustmentRotation = Quaternion.Euler(0f,180f,0f);

	// Use this for initialization
//-------------------------------------
	void Start () {
		SetRotation();
	}
	//--------------------------------
	// Update is called once per frame
	//--------------------------------
	void Update () {
		if(life <= 0)
			Destroy(gameObject);
		
		SetRotation();
		
		// Sits 10% of the way from the parent toward the camera, raised one unit.
		transform.position = Vector3.Lerp(transform.parent.position,Camera.mainCamera.transform.position,0.1f) + Vector3.up*1;
	}
	//------------------
	// Called when the shield collides with an arrow - if it hits it, then take damage
	//------------------
	void OnCollisionEnter(Collision col)
	{
		if(!canBeShot)
			return;
		
		if(col.collider.tag == "Arrow")
			{
			canBeShot = false;
			Invoke("CanBeShot",0.3f);
			// Damage is 1 - 0.26 * difficultyIndex: index 0 removes all life in one hit, while
			// index 2 takes 0.48 per hit, so it takes three hits to reach zero.
			life -= (1-.26f * GameControlScript.difficultyIndex);
			
			CreatePopupText("Blocked",7,5,1,Color.gray);
			if(!GameControlScript.isEffectMuted)
				AudioSource.PlayClipAtPoint(shieldBang,transform.position);
		}
	}
	void CanBeShot()
	{
		canBeShot = true;
	}
	//-------------
	// Set rotation to face camera
	//------------
	private void SetRotation()
	{
		transform.LookAt(Camera.mainCamera.transform.position);
		// After LookAt, objects whose name lacks "5" are turned a further 180 degrees about Y.
		if(!name.Contains("5"))
			transform.rotation *= adjustmentRotation;
		
	}
	//----------
	// Creates popup info
	//--------
	void CreatePopupText(string text,float startZ,float endZ,float time,Color color)
	{
		GameObject textObject = (GameObject)Instantiate(popupTextPrefab,Vector3.zero,Quaternion.identity);
		PopupTextScript popup = textObject.GetComponent<PopupTextScript>();
		popup.textTime = time;
		popup.startZ = startZ;  
		popup.endZ = endZ;
		popup.text = text;
		textObject.renderer.material.color = color;
	}
}
