using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float movementSpeed = 2.0f;
    [SerializeField] private float rotationSpeed = 300.0f;

    [SerializeField] private Animator animator;
    private NavMeshAgent navMeshAgent;
    private Transform _transform;
    
    private Tweener _movementTween;

    void Awake()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        _transform = gameObject.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while GameModel disables movement, which also stops step sounds from
        // changing here.
        if (GameModel.Instance.IsPlayerMovementEnabled)
        {
            HandlePlayerMovement();
        }
    }

    private void HandlePlayerMovement()
    {
        float hAxis = Input.GetAxisRaw("Horizontal");
        float vAxis = Input.GetAxisRaw("Vertical");

        // Calc from x-y to x-z input axis
        Vector3 playerMovementDirection = new Vector3(hAxis, 0.0f, vAxis);
        // Normalizing keeps diagonal input from moving faster than straight input.
        playerMovementDirection.Normalize();

        // Rotate the movement according to the camera rotation
        Transform cameraTransform = Camera.main.transform;
        Vector3 cameraForward = cameraTransform.forward;
        cameraForward.y = 0.0f;
        // Without flattening, a tilted camera would shorten the forward component and slow forward
        // movement.
        cameraForward.Normalize(); // Normalize required because otherwise the direction is not the same

        Quaternion cameraRotation = Quaternion.LookRotation(cameraForward, cameraTransform.up);
        playerMovementDirection = cameraRotation * playerMovementDirection;

        // Don't rotate if there is no input
        if ((Mathf.Abs(hAxis) + Mathf.Abs(vAxis)) > 0.01f)
        {
            Quaternion desiredRotation = Quaternion.LookRotation(playerMovementDirection, Vector3.up);

            // Rotate us over time according to speed until we are in the required rotation
            transform.rotation = Quaternion.RotateTowards(_transform.rotation, desiredRotation, rotationSpeed * Time.deltaTime);
        }
        
        // Control animations ---
        bool leftRight = Input.GetButton("Horizontal");
        bool upDown = Input.GetButton("Vertical");
        // GetAxis is smoothed, so this keeps "Walking" on briefly after keys are released, but
        // only for positive directions.
        bool triggerXv2 = Input.GetAxis("Horizontal") > 0.0f;
        bool triggerYv2 = Input.GetAxis("Vertical") > 0.0f;
         
        bool walking = leftRight || upDown || triggerXv2 || triggerYv2;
        animator.SetBool("Walking", walking);
        
        if (walking)
        {
            Game.AudioController.PlayStepSound();
        }
        else
        {
            Game.AudioController.StopStepSound();
        }

        // Also animates walking when the NavMeshAgent moves the player, as during AutoMovement.
        if (navMeshAgent && !animator.GetBool("Walking"))
        {
            animator.SetBool("Walking", navMeshAgent.velocity.magnitude > 0.5f);
        }
        
        // END -------

        // AD-HOC movement (without physics behaviour)
        transform.position = transform.position + playerMovementDirection * movementSpeed * Time.deltaTime;
    }
}
