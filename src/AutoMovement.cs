/*
 * Walks this object along the NavMesh to a target transform, or to the scene's shared move target
 * when none is serialized. Execute starts the walk and the step sound. Update polls the agent each
 * frame and, once it is within stopping distance, stops it, stops the step sound and raises
 * OnTargetReached. Callers must subscribe to OnTargetReached before the target is reached.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class AutoMovement : MonoBehaviour
{
    [SerializeField] private Transform moveTarget;
    [SerializeField] private bool enableDebugKey = true;
    
    private NavMeshAgent navMeshAgent;

    public delegate void TargetReached();
    public TargetReached OnTargetReached;

    void Awake()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        if (!moveTarget)
        {
            moveTarget = Game.MoveTarget;
        }
    }

    void Update()
    {
        // While the DebugAutoMovement input button is held, the walk is restarted every frame.
        if (enableDebugKey && Input.GetButton("DebugAutoMovement"))
        {
            if (moveTarget)
            {
                MoveToTarget(moveTarget);
            }
            else
            {
                Debug.LogError("Invalid move target for AutoMovement component!");
            }
        }

        // Check if target position was reached
        if (navMeshAgent.hasPath && !navMeshAgent.isStopped && navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
        {
            // Stopping the agent first makes later frames skip this branch, so each arrival raises
            // the callback once.
            navMeshAgent.isStopped = true;
            if (OnTargetReached == null)
            {
                Debug.LogError("Something went wrong. No OnTargetReach method was added.");
                return;
            }
            Game.AudioController.StopStepSound();
            OnTargetReached();
        }
    }

    public void Execute()
    {
        MoveToTarget(moveTarget);
    }

    private void MoveToTarget(Transform targetTransform)
    {
        
        Game.AudioController.PlayStepSound();
        // Clearing isStopped is what lets the arrival check in Update fire again for this new
        // trip.
        navMeshAgent.isStopped = false;
        navMeshAgent.destination = targetTransform.position;
    }
}
