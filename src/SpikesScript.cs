using UnityEngine;

public class SpikesScript : MonoBehaviour {
	private float life;
	private float startLife;
	private int spikesDestroyed;
	private GameObject[] spikes;

	// Use this for initialization
//-------------------------------------
	void Start () {
		life = 3*GameControlScript.spikesIndex; //life of spikes based on upgrades
		// One spike is removed per equal share of life lost; e.g. with life 6 and 3 spikes, spikes
		// go as life falls below 4, 2 and 0.
		startLife = life; //stored for calcluations
		spikes = GameObject.FindGameObjectsWithTag("Spike");
		foreach(GameObject spike in spikes)
			DontDestroyOnLoad(spike);
	}
	//--------------------------------
	// Update is called once per frame
	//--------------------------------
	void Update () {
		//If the spike has "expired" then destroy a spike proportional to the time
		if(life < startLife - (spikesDestroyed + 1)*(startLife/spikes.Length))
			DestroyASpike();
	}
	//-------------------
	// Called when an enemy is standing on the spikes - then take damage equal to time
	//---------
	void OnTriggerStay(Collider collider)
	{
		if(collider.tag == "EnemyLegs")
			{
			collider.GetComponent <LegsColliderScript>().parentEnemy.GetComponent<EnemyScript>().HitBySpikes();
			// OnTriggerStay runs for each leg collider inside, so several enemies wear the spikes
			// down faster.
			life -= .5f * Time.deltaTime;
		}
	}
	//-------------------------------
	// Destroy a spike - remove from array
	//------------------------------
	private void DestroyASpike()
	{
		// Spikes are removed from the end of the found array backwards; the owner object goes with
		// the last one.
		Destroy(spikes[spikes.Length - spikesDestroyed-1]);
		spikesDestroyed ++;
		if(spikes.Length == spikesDestroyed)
			Destroy(gameObject);
		
	}
}
