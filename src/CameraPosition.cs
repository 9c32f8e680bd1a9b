using UnityEngine;

public class CameraPosition : MonoBehaviour
{
    /// <summary>
    /// Holds the position the object had at Awake, so it is set before any Start reads it. Later
    /// movement does not update it.
    /// </summary>
    [HideInInspector] public Vector3 cameraPosition;

    private void Awake()
    {
        cameraPosition = transform.position;
    }
}
