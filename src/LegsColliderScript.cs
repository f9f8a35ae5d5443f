using UnityEngine;

public class LegsColliderScript : MonoBehaviour 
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
		// The leg hit counts only when Shot accepts the arrow, and only then does LegsShot run.
		if(parentEnemy.GetComponent<EnemyScript>().Shot(arrowType)) {
			parentEnemy.GetComponent<EnemyScript>().LegsShot();
		}
	}
}
