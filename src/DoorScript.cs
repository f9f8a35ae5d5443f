/*
 * Sinks the door in proportion to lost life and regenerates it over time. When life reaches 0, it
 * reports a lost level once.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {
	
	public float life;

	private bool isAlive = true;
	
	public float minY;
	
	public float startLife;
	private float startY;
	
	private Vector3 startPosition;
	private Vector3 tempPosition;
	
	private float lifeToYRatio;
	
	private float regenerationRate;
	
	// Use this for initialization
	void Start () {
		SetupLife();

		minY = renderer.bounds.min.y;
	}
	
	// Update is called once per frame
	void Update () {

		regenerationRate = Mathf.Pow(GameControlScript.doorRegenerationIndex, 1.1f) / 2;

		if(isAlive == true) {
			if(life < startLife) {
				life += regenerationRate * Time.deltaTime;
			}

			// The ratio is height / starting life, so the door sinks by its full renderer height
			// at 0 life.
			tempPosition.y = startY - (startLife - life) * lifeToYRatio;

			transform.position = tempPosition;

			if(life <= 0) {
				LevelCreator.LevelLost();
				isAlive = false;
			}
		}
	}

	void SetupLife() {
		// Health index 0 gives 100 life and index 1 gives 200.
		life = 100 + 100 * Mathf.Pow(GameControlScript.doorHealthIndex, 1.3f);
		regenerationRate = Mathf.Pow(GameControlScript.doorRegenerationIndex, 1.1f) / 2;

		startLife = life;
		
		startPosition = transform.position;
		tempPosition = startPosition;

		startY = startPosition.y;
		
		lifeToYRatio = renderer.bounds.size.y / life;
	}

	public void Revive() {
		life = startLife;
		isAlive = true;
	}
}
