/*
 * Animates a tutorial pointing hand next to a target transform, facing the camera position
 * captured in Start. SetTransform supplies the target and parents the hand to it, and Update then
 * runs a mobile or a computer motion each frame, driven by shiftProgress.
 */
using UnityEngine;

public class PointingHandScript : MonoBehaviour {

    readonly float SHIFT_RATE = 4.0f;
    /// <summary>
    /// Mobile raises this to 8 in Start.
    /// </summary>
    float shiftProgressMax = 4.0f;

    Transform targetTransform;
    float shiftProgress;
    float timeBottomWasReached;
    bool isShiftingForward;

    Vector3 cameraPosition;

    void Start() {
        cameraPosition = Camera.main.transform.position;
        if (GameControlScript.isMobile) {
            isShiftingForward = true;
            shiftProgressMax = 8.0f;
        }
    }

    void Update() {
        if (GameControlScript.isMobile) {
            MobileHandUpdate();
        } else {
            ComputerHandUpdate();
        }

    }

    public void SetTransform(Transform transform) {
        targetTransform = transform;
        this.transform.parent = transform;
    }

    /// <summary>
    /// Mobile cycle: the hand slides down from the target at 4 units per second until shiftProgress
    /// passes 8, about 2 seconds. It then holds, jumps to an offset of 20 after half a second, and
    /// restarts at 0 after one second.
    /// </summary>
    void MobileHandUpdate() {
        transform.LookAt(cameraPosition);
        transform.Rotate(11.26834f, 62.29931f, 105.9024f, Space.Self);
        if (!targetTransform) {
            return;
        }
        transform.position = targetTransform.position + targetTransform.up * -1.0f * (3.5f + shiftProgress) + targetTransform.forward * 2.0f + targetTransform.up * -1.0f;
        // Pulls the hand up to 20 units toward the camera.
        transform.position = Vector3.MoveTowards(transform.position, cameraPosition, 20.0f);
        if (isShiftingForward) {
            shiftProgress += SHIFT_RATE * Time.deltaTime; 
        }

        if (shiftProgress > shiftProgressMax && isShiftingForward) {
            timeBottomWasReached = Time.time;
            isShiftingForward = false;
        }

        if (Time.time - timeBottomWasReached > 1.0f && !isShiftingForward) {
            isShiftingForward = true;
            shiftProgress = 0.0f;
        } else if (Time.time - timeBottomWasReached > 0.5f && !isShiftingForward) {
            shiftProgress = 20.0f;
        }

    }

    /// <summary>
    /// Computer cycle: the hand moves back and forth behind the target along its forward axis, with
    /// shiftProgress swinging between 0 and 4 at 4 per second, so each direction takes about one
    /// second.
    /// </summary>
    void ComputerHandUpdate() {
        transform.LookAt(cameraPosition);
        transform.Rotate(90.0f, 0.0f, 0.0f, Space.Self);
        transform.position = targetTransform.position + targetTransform.forward * -1.0f * (2.5f + shiftProgress) + targetTransform.up * -1.0f;

        if (isShiftingForward) {
            shiftProgress += SHIFT_RATE * Time.deltaTime;
        } else {
            shiftProgress -= SHIFT_RATE * Time.deltaTime;
        }

        if (shiftProgress > shiftProgressMax) {
            isShiftingForward = false;
        } else if (shiftProgress < 0.0f) {
            isShiftingForward = true;
        }
    }
}
