/*
 * Pulls the coin toward the object named "Bow" at 40 units per second. Once within 2 units, it
 * adds its value to the shared coin total and destroys itself.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour 
{
	public int coinValue;
	
	private GameObject bow;
	
	public AudioClip coinAbsorbAudio;

	void Start() {
		bow = GameObject.Find("Bow");
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = Vector3.MoveTowards(transform.position, bow.transform.position, Time.deltaTime * 40);

		if(Vector3.Distance(transform.position, bow.transform.position) < 2) {
			if(GameControlScript.isEffectMuted == false) {
				AudioSource.PlayClipAtPoint(coinAbsorbAudio, transform.position);
			}

			GameControlScript.coins += coinValue;

			Destroy(gameObject);
		}
	}
}
