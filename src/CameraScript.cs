/*
 * Keeps the camera alive across scenes and maps a level number to a scene, a camera pose, a skybox
 * and a water tint. Level / 3 picks the pack and level % 3 picks the variant within it.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	public Vector3[,] screenCornerPositions = new Vector3[2,2];
	
	/// <summary>
	/// Picked by levelIndex % 3.
	/// </summary>
	public Material[] skyboxes = new Material[3];

	//Each level pack holds 3 levels. Index is level number divided by 3
	Vector3[] cameraPositions = new Vector3[]{
		new Vector3(38.5f, 41.81f, 83.52f),
		new Vector3(136.7f, 11.21f, 83.83f),
		new Vector3(40.6f, 34.7f, 34.235f),
		new Vector3(323, 9.56f, 210),
		new Vector3(35.48f, 20.72f, -20.9f),
		new Vector3(55.76f, 20.71f, 26),
		new Vector3(210, 27, 69)
	};
	/// <summary>
	/// Parallel to cameraPositions, indexed by pack.
	/// </summary>
	Quaternion[] cameraRotations = new Quaternion[]{
		Quaternion.Euler(15, 90, 0),
		Quaternion.Euler(19.6f, 270, 0),
		Quaternion.Euler(13.6f, 30, 0),
		Quaternion.Euler(15, 283.5f, -1.5f),
		Quaternion.Euler(5, -5, 0),
		Quaternion.Euler(30, 0 , 0),
		Quaternion.Euler(22.6f, 180 , 0)
	};

	Vector3 mainMenuPosition = new Vector3(40.6f, 34.7f, 34.24f);
	Quaternion mainMenuRotation = Quaternion.Euler(13.6f, 26, 0);

	/// <summary>
	/// Indexed like skyboxes, by levelIndex % 3.
	/// </summary>
	private Color[] waterColors = new Color[]{
		new Color(0.76f, 0.96f, 1),
		new Color(0.62f, 0.318f, 0.15f),
		new Color(0.01f, 0.06667f, 0.113f)
	};
	
	/// <summary>
	/// Scene names by pack, in the same order as the pose arrays; "Endless" is pack 6, so levels 18
	/// to 20.
	/// </summary>
	private string[] loadLevelNames = new string[] {"Shore","Forest","Bridge","Town","Cliff","Castle","Endless"};
	// Use this for initialization
	void Start () {
		// Survives scene loads, so LoadLevel and SetLevel can still be called on it after a new
		// scene opens.
		DontDestroyOnLoad(gameObject);
		GameObject.Find("Pointer").GetComponent<PointerScript>().unadjustedPosition = transform.position + transform.forward * 20;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void LoadLevel(int levelIndex) {
		//Only load another level if this level isn't from the same pack.
		if(levelIndex % 3 == 0 || Application.loadedLevelName != loadLevelNames[levelIndex/3]) {
			Application.LoadLevel(loadLevelNames[levelIndex/3]);
		}
		else {
			GameObject.Find("Directional light").GetComponent<LightControlScript>().StartLevel();
		}
	}

	public void SetLevel(int levelIndex) {
		transform.position = cameraPositions[levelIndex/3];
		transform.rotation = cameraRotations[levelIndex/3];

		//Skyboxes
		int skyboxAndColorIndex = levelIndex % 3;
		GetComponent<Skybox>().material = skyboxes[skyboxAndColorIndex];

		//Water Colors
		if(levelIndex/3 == 0 || levelIndex/3 == 2) {
			GameObject.Find("Water").renderer.material.SetColor("_horizonColor", waterColors[skyboxAndColorIndex]);
		}
	}

	public void SetMainMenuCamera() {
		transform.position = mainMenuPosition;
		transform.rotation = mainMenuRotation;
	}
	
	void SetCornerPositions() {
		for(int x = 0; x < 2; x ++) {
			for(int y = 0; y < 2; y ++) {
				screenCornerPositions[x,y] = camera.ViewportToWorldPoint(new Vector3(x,y,camera.nearClipPlane));
			}
		}
	}
}
