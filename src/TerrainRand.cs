using UnityEngine;

/// <summary>
/// Makes this script's messages run in the editor as well as in play mode.
/// </summary>
[ ExecuteInEditMode ]

public class TerrainRand : MonoBehaviour {

    public int count = 1000; //numbe rof objects 
    public float randomRotationX; //how much to rotate
    public float randomRotationY;
    public float randomRotationZ;

    public GameObject prefab; // what prefab to instantiate over terrain
}
