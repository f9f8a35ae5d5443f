using UnityEngine;

public class PointerScript : MonoBehaviour {
    public Vector3 unadjustedPosition = Vector3.zero;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(Camera.main.transform);
        // Tips the object 90 degrees after facing the camera, so the offset along transform.up
        // below points toward the camera side.
        transform.Rotate(90, 0, 0,Space.Self);
        // Placed from unadjustedPosition on every frame, so the offset never accumulates.
        transform.position = unadjustedPosition + transform.up*1.5f;
	}
}
