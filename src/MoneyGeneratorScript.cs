/*
 * Adds a fixed number of coins to LevelCreator.coinsGenerated about once per second, scaled from
 * the generator level.
 */
using UnityEngine;

public class MoneyGeneratorScript : MonoBehaviour {

    public GameObject[] coins = new GameObject[3];

    int coinIndex;
    float startTime;
    private readonly float TIME_CREATION_INTERVAL = 1.0f;

    void Start() {
        // Truncated power: level 2 gives 2, level 5 gives 8, and level 0 gives none.
        coinIndex = (int)Mathf.Pow(GameControlScript.moneyGeneratorIndex, 1.3f);
        startTime = Time.time;
    }
    void Update() {
        if (Time.time - startTime > TIME_CREATION_INTERVAL) {
			LevelCreator.coinsGenerated += coinIndex; 
            startTime = Time.time;
        }
    }
}
