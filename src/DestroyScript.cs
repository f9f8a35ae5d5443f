/*
 * Destroys its own GameObject whenever DestroyMe is invoked.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour {
	private void DestroyMe()
	{
		Destroy (gameObject);
	}
}
