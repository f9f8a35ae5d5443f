using UnityEngine;

public class TorsoColliderScript : MonoBehaviour 
{
	public GameObject parentEnemy;

	// Use this for initialization
	void Start () 
	{	
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void HitByArrow(string arrowType) {
		// A torso hit counts only when Shot accepts the arrow, and only then does TorsoShot run.
		if(parentEnemy.GetComponent<EnemyScript>().Shot(arrowType)) {
			parentEnemy.GetComponent<EnemyScript>().TorsoShot();
		}
	}
}
