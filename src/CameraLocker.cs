using UnityEngine;

/// <summary>
/// Carries the cameras after the skater: keeps to its x, z and heading, and to its height only while
/// followHeight is on (GameManager turns it off for a jump). ChangeCamera switches the cameras.
/// </summary>
public class CameraLocker : MonoBehaviour
{

    public static CameraLocker obj_CameraLocker;

    public Transform target;

    public Camera[] cameras;

    [HideInInspector]
    public bool followHeight;

    private int _currentCamera;

    private void Awake()
    {

        // Singleton...
        obj_CameraLocker = this;

        followHeight = true;
    }

    private void LateUpdate()
    {

        Vector3 position = target.position;

        if (!followHeight)
            position.y = transform.position.y;

        transform.position = position;
        transform.rotation = Quaternion.Euler(0f, target.eulerAngles.y, 0f);
    }

    /// <summary>
    /// Sent by GameManager's camera button and the C key: enables the next camera, disables the rest.
    /// </summary>
    private void ChangeCamera()
    {

        _currentCamera = (_currentCamera + 1) % cameras.Length;

        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].enabled = i == _currentCamera;
        }
    }
}
