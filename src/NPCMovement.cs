/*
 * Makes an NPC wander around its spawn point and turn to face whoever interacts with it. Each
 * frame Update takes one mode. While the dialog view is open it keeps facing the last interactor.
 * Otherwise, if an interactor is present, it faces and remembers it. Otherwise it runs a wander
 * cycle: wait a random delay, walk to a random nearby NavMesh point, then pick the next point on
 * arrival. Facing stops the agent, so wandering resumes only through the waiting branches.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCMovement : MonoBehaviour
{
    /// <summary>
    /// Captured once in Start; it is the centre of every wander circle.
    /// </summary>
    private Vector3 startPosition;

    [SerializeField] private float rotationSpeed = 300f;
    [SerializeField] private bool shouldRotate = true;

    [SerializeField] private float maxMoveRadius = 2.5f;
    [SerializeField] private float minMoveDelay = 3.0f;
    [SerializeField] private float maxMoveDelay = 13.0f;
    [SerializeField] private bool shouldMove = true;

    private Vector3 destination;

    private Interactable interactable;
    private NavMeshAgent navMeshAgent;
    /// <summary>
    /// Seconds left before walking to destination; it counts down only while the agent is stopped.
    /// </summary>
    private float currentMoveDelay;

    private DialogView _dialogView;
    private Interactor lastInteractor;

    void Awake()
    {
        interactable = GetComponentInChildren<Interactable>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        _dialogView = Game.UIController._dialogView;
    }

    void Start()
    {
        startPosition = transform.position;
        InitMovement();
    }

    void Update()
    {
        // lastInteractor is kept after the interactor leaves, so the NPC keeps facing it for as
        // long as the dialog stays open.
        if (_dialogView.IsDialogOpen() && lastInteractor)
        {
            RotateToInteractor(lastInteractor);
        }
        else
        {
            if (interactable && shouldRotate && interactable.GetHasInteractor())
            {
                Interactor tempInteractor = interactable.GetInteractor();

                if (tempInteractor)
                {
                    lastInteractor = tempInteractor;
                    RotateToInteractor(tempInteractor);
                }
            }
            else if (shouldMove && navMeshAgent)
            {
                // Check if NPC reached its destination
                if (navMeshAgent.hasPath && !navMeshAgent.isStopped && navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
                {
                    // Arrival picks the next point and stops the agent, which hands control to the
                    // countdown branch below.
                    InitMovement();
                }
                else if (navMeshAgent.isStopped && currentMoveDelay > 0.0f)
                {
                    currentMoveDelay -= Time.deltaTime;
                }
                else if (currentMoveDelay <= 0.0f && navMeshAgent.isStopped)
                {
                    navMeshAgent.isStopped = false;
                    // Once the delay has run out, the agent resumes toward the point chosen by
                    // InitMovement.
                    navMeshAgent.destination = destination;
                }
            }
        }
    }

    private void RotateToInteractor(Interactor interactor)
    {
        if (navMeshAgent)
        {
            navMeshAgent.isStopped = true;
        }

        // Don't rotate in Y axis
        Vector3 destinationPos = interactor.transform.position;
        destinationPos.y = 0.0f;

        Vector3 currentPos = transform.position;
        currentPos.y = 0.0f;

        Vector3 destinationDirection = destinationPos - currentPos;
        destinationDirection.Normalize();

        // Create the rotation we need to be in to look at the target
        Quaternion lookRotation = Quaternion.LookRotation(destinationDirection, Vector3.up);

        // Rotate us over time according to speed until we are in the required rotation
        transform.rotation = Quaternion.RotateTowards(transform.rotation, lookRotation,
            rotationSpeed * Time.deltaTime);
    }

    private void InitMovement()
    {
        // Pick new random destination
        Vector2 randomCircle = Random.insideUnitCircle * maxMoveRadius;
        // With maxMoveRadius 2.5 the point lies up to 2.5 units from startPosition on X and Z, at
        // the spawn height.
        destination = startPosition + new Vector3(randomCircle.x, 0.0f, randomCircle.y);

        // Check if the position also exists on the NavMesh using sample within radius = 0.5
        NavMeshHit hit;
        // If no NavMesh point lies within 0.5 units, the unsnapped point is kept as destination.
        if (NavMesh.SamplePosition(destination, out hit, 0.5f, NavMesh.AllAreas))
        {
            destination = hit.position;
        }
        
        // With the default fields the wait is between 3 and 13 seconds.
        currentMoveDelay = Random.Range(minMoveDelay, maxMoveDelay);
        // The agent stays stopped until Update's countdown reaches zero.
        navMeshAgent.isStopped = true;
    }
}
