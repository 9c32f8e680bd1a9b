/*
 * Tracks the Interactable whose trigger this object entered most recently, showing its UI and
 * hiding the previous one's. Pressing the Interact button runs that target's action, and while
 * canInteract is false new triggers and presses are ignored.
 */
using UnityEngine;

public class Interactor : MonoBehaviour
{
    private Interactable activeInteractable;
    [HideInInspector] 
    public bool canInteract = true;
    
    private void OnTriggerEnter(Collider other)
    {

        if(!canInteract)
            return;
        
        Interactable interactable = other.GetComponent<Interactable>();

        if (!interactable)
            return;

        if (activeInteractable)
        {
            activeInteractable.SetInteractor(null);
        }

        activeInteractable = interactable;
        activeInteractable.SetInteractor(this);

    }

    private void OnTriggerExit(Collider other)
    {
        Interactable interactable = other.GetComponent<Interactable>();

        if (!interactable)
            return;

        // Only the current target is cleared, so leaving an older overlapping trigger keeps the
        // newer selection.
        if (activeInteractable == interactable)
        {
            activeInteractable.SetInteractor(null);
            activeInteractable = null;
        }
    }

    private void Update()
    {
        if(!canInteract)
            return;
        
        // activeInteractable stays set, so the action runs once for each press while canInteract is
        // true.
        if (Input.GetButtonDown("Interact") && activeInteractable)
        {
            // The prompt is hidden before the action runs.
            activeInteractable.SetInteractor(null);
            activeInteractable.TriggerAction();
        }
    }
}
