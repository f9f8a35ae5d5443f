using UnityEngine;

//------------------------------
//Used for old non-terrain camera (like in test scenes)
// Handles camera panning with mouse
//----------------------------------
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour 
{
	
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;   //clamps rotation
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	/// <summary>
	/// Pitch is kept here instead of being read back, because localEulerAngles reports 0 to 360 and
	/// a value like 350 would break the clamp.
	/// </summary>
	private float rotationY = 0F;
	
	void Update ()  //every frame
	{
		
		// X and Y axis
		if (axes == RotationAxes.MouseXAndY)   //if both axes
		{
			
			// Yaw builds up on the transform itself and is not clamped in this mode.
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;		// read the mouse input axis
			
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;		// read the mouse input axis

			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			// Pitch is negated because a positive X angle tilts the view down, while moving the
			// mouse up should tilt it up.
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);		// assign the camera rotation
		}
		
		//  X Axis
		else if (axes == RotationAxes.MouseX)   // just x axis
		{
			
			// Rotates relative to the current orientation, so turns add up frame by frame.
			transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);		// rotate the transform with the mouse input
		}
		
		// Y Axis
		else 
		{
			
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;		// read the mouse axtivaion
			
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			// The current yaw is kept so only the pitch changes.
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);		// assign it to the transform
		}
		
	}
	//Stops the rigidbody from rotating
	void Start ()
	{
	
		// Frozen so physics never turns the camera against the mouse.
		if (rigidbody)  //if the is a rigidbody - then freeze rotation
			rigidbody.freezeRotation = true;
		
	}
	
}
