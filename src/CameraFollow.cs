using UnityEngine;

/// <summary>
/// CameraFollow:
/// Moves the main camera along with this object, keeping the initial offset.
/// If a camera bounds object with a BoxCollider is present in the scene,
/// the camera position is limited to these bounds.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Awake by Game.CameraBounds, so the inspector value is never used.
    /// </summary>
    [SerializeField] private GameObject cameraBounds;
    [SerializeField] private float followSpeed = 2;
    
    [SerializeField] private bool smoothFollow = true;
    [SerializeField] private float smoothTime = 0.3F;

    private Transform cameraTransform; // Camera target
    private Transform playerTransform; // Follow target
    private Vector3 cameraStartOffset;

    private Vector2 cameraStartPosition2D;
    private bool useCameraBounds;

    private Vector2 minCameraBounds;
    private Vector2 maxCameraBounds;
    private Vector3 cameraVelocity = Vector3.zero;

    void Awake()
    {
        cameraTransform = Camera.main.transform;
        playerTransform = transform;
        cameraBounds = Game.CameraBounds;
        
        useCameraBounds = cameraBounds != null;
    }

    void Start()
    {
        // Set the camera position and allow it to be moved by user
        cameraTransform.position = Camera.main.GetComponent<CameraPosition>().cameraPosition;

        // Get current camera position
        cameraStartPosition2D.x = cameraTransform.position.x;
        cameraStartPosition2D.y = cameraTransform.position.z;

        // Get offset between camera and player
        cameraStartOffset = cameraTransform.position - playerTransform.position;

        // Bounds are relative to the camera's start position plus the box's world position, e.g.
        // start x 0, box at x 10 with size 20 gives x from 0 to 20.
        if (useCameraBounds)
        {
            // Init bounds
            BoxCollider boxCollider = cameraBounds.GetComponent<BoxCollider>();
            Vector2 boundsOffset2D = new Vector2(cameraBounds.transform.position.x, cameraBounds.transform.position.z);
            // Half the box size, so the range extends equally on both sides of the box position.
            Vector2 boundsSize2D = new Vector2(boxCollider.size.x, boxCollider.size.z) * 0.5f;

            minCameraBounds = cameraStartPosition2D + boundsOffset2D - boundsSize2D;
            maxCameraBounds = cameraStartPosition2D + boundsOffset2D + boundsSize2D;
        }
    }

    void Update()
    {
        // Calculate target position with offset
        Vector3 targetPosition = cameraTransform.position;
        // Only X and Z follow the player; the camera height stays where it started.
        targetPosition.x = playerTransform.position.x + cameraStartOffset.x;
        targetPosition.z = playerTransform.position.z + cameraStartOffset.z;

        // Limit to bounds
        Vector3 minSceneBound = new Vector3(minCameraBounds.x, targetPosition.y, minCameraBounds.y);
        Vector3 maxSceneBound = new Vector3(maxCameraBounds.x, targetPosition.y, maxCameraBounds.y);

        // Draw bounds outline
        Debug.DrawLine(targetPosition - new Vector3(0.0f, 1.0f, 0.0f), targetPosition + new Vector3(0.0f, 1.0f, 0.0f), Color.red);
        Debug.DrawLine(minSceneBound, maxSceneBound, Color.red);

        // Clamp positions to bounds
        if (useCameraBounds)
        {
            targetPosition.x = Mathf.Clamp(targetPosition.x, minCameraBounds.x, maxCameraBounds.x);
            targetPosition.z = Mathf.Clamp(targetPosition.z, minCameraBounds.y, maxCameraBounds.y);
        }

        // Follow target (SmoothFollow true => SmoothDamp())
        if (smoothFollow)
        {
            // followSpeed caps the SmoothDamp speed, so the camera can lag behind a fast player.
            cameraTransform.position = Vector3.SmoothDamp(cameraTransform.position, targetPosition, ref cameraVelocity, smoothTime, followSpeed, Time.deltaTime);
        }
        else
        {
            cameraTransform.position = Vector3.MoveTowards(cameraTransform.position, targetPosition, followSpeed * Time.deltaTime);
        }
    }
}
