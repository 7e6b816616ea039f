/*
 * Each frame, a chase camera eases its yaw and height toward the target's, places itself
 * `distance` behind the target along the eased yaw at the eased height, and turns to face it;
 * LateUpdate runs after Update, so the target's movement this frame is already applied.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    void LateUpdate()
    {
        // With no target, the camera stays where it is.
        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        
        // Damping times deltaTime is the fraction of the remaining gap closed per frame: 3 × 0.02
        // closes 6%. LerpAngle takes the short way across the 0/360 wrap.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;
        
        // The pitchless rotation kept the target's y, so the eased height replaces it here.
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target);
    }
}
