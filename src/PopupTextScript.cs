/*
 * Moves a text mesh along a camera-relative offset while fading it, and destroys it once the
 * offset's depth passes endZ.
 */
using UnityEngine;

public class PopupTextScript : MonoBehaviour {

    public Vector3 bonusVector;
    public Vector3 realBonusVector;
    public float startZ;
    public float endZ;
    public string text;

    private TextMesh t;
    private bool hasChanged;
    private bool hasCentered;
    public float textTime = 1.0f;

    void Start() {
        t = (TextMesh)(gameObject.GetComponent(typeof(TextMesh)));
        bonusVector = new Vector3(3.0f,-2.0f,4.5f);
    }

    void Update() {
        if (!hasChanged) {
            bonusVector.z = startZ;
            hasChanged = true;
        }
        if (bonusVector.x != 0 && hasCentered) {
            bonusVector = realBonusVector;
        }
        t.text = text;
        // Depth falls from startZ to endZ in textTime seconds, while alpha drops by 0.5 over the
        // same time.
        bonusVector.z -= Time.deltaTime * ((startZ - endZ)/ textTime);

        Color c = renderer.material.color;
        c.a -= Time.deltaTime * 0.5f * (1.0f / textTime);
        renderer.material.color = c;

        transform.position = Camera.mainCamera.transform.position + Camera.mainCamera.transform.rotation * bonusVector;

        transform.LookAt(Camera.main.transform);


        if (bonusVector.z < endZ) {
            Destroy(gameObject);
        }

    }
    /// <summary>
    /// On the next Update the offset becomes (0, 0, 4.5) once, since x is 0 afterwards; depth then
    /// restarts from 4.5 rather than from startZ.
    /// </summary>
    public void Center() {
        hasCentered = true;
        realBonusVector = new Vector3(0.0f,0.0f,4.5f);
    }
}
