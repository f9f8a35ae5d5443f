/*
 * Sets the directional light's color and intensity from three presets according to the current
 * level. It then starts the level on the level, game, camera and ability controllers and asks the
 * bow for a new arrow.
 */
using UnityEngine;

public class LightControlScript : MonoBehaviour {
	private float[] directionalLightIntensities = {.9f, .6f, .6f};
	private Color[] directionalLightColors = {new Color(1f, 1f, .8667f), //255, 255, 221
												new Color(.933f, .592f, .270f), //238, 151, 69
												new Color(.282f, .337f, .769f)}; //72, 86, 196
			
	
	// Use this for initialization
	void Start () {
		StartLevel();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void StartLevel()
	{
		// The presets repeat every three levels: indices 0, 3 and 6 share the first one, and index
		// 4 uses the second.
		light.color = directionalLightColors[LevelCreator.currentLevel % 3];	
		light.intensity = directionalLightIntensities[LevelCreator.currentLevel % 3];
		
		// Passing 0 means StartNextLevel neither changes the level again nor calls back here.
		GameObject.Find("LevelCreator").GetComponent<LevelCreator>().StartNextLevel(0);
		GameObject.Find("GameControl").GetComponent<GameControlScript>().StartLevel();
		GameObject.Find("Main Camera").GetComponent<CameraScript>().SetLevel(LevelCreator.currentLevel);
		GameObject.Find("AbilityControl").GetComponent<AbilityControllerScript>().StartNextLevel();
		GameObject.Find("Bow").SendMessageUpwards("CreateNewArrow");
	}
}
