using UnityEngine;

public class CameraPosition : MonoBehaviour
{
    /// <summary>
    /// Holds the position the object had at Start. Later movement does not update it.
    /// </summary>
    [HideInInspector] public Vector3 cameraPosition;

    private void Start()
    {
        cameraPosition = transform.position;
    }
}
