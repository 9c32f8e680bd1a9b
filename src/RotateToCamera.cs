/*
 * Turns this object each frame so its forward axis points from the main camera toward it, tilting
 * with camera height, as billboards do.
 */
using UnityEngine;

public class RotateToCamera : MonoBehaviour
{
    private Transform _transform;
    private Transform cameraTransform; // Camera target

    void Awake()
    {
        _transform = transform;
        cameraTransform = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 direction = cameraTransform.position - _transform.position;
        direction.Normalize();

        _transform.rotation = Quaternion.LookRotation(direction * -1.0f, Vector3.up);
    }
}
