using UnityEngine;

public class HeadColliderScript : MonoBehaviour 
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
		// A head hit counts only when Shot accepts the arrow, and only then does HeadShot run.
		if(parentEnemy.GetComponent<EnemyScript>().Shot(arrowType)) {
			parentEnemy.GetComponent<EnemyScript>().HeadShot();
		}
	}
}
