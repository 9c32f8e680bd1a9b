/*
 * Trigger-sphere component driven by an Interactor: while an interactor is registered its UI
 * object is shown, and TriggerAction runs the serialized UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SphereCollider))]
public class Interactable : MonoBehaviour
{
    [SerializeField]
    private UnityEvent action;

    public GameObject interactableUI;

    private SphereCollider sphereCollider;
    private Interactor activeInteractor;

    private void Awake()
    {
        sphereCollider = GetComponent<SphereCollider>();
        sphereCollider.isTrigger = true;

        if (action == null)
        {
            action = new UnityEvent();
        }
    }

    public void TriggerAction()
    {
        action.Invoke();
    }

    public void SetInteractor(Interactor interactor)
    {
        // The Interactor converts to bool, so the UI shows for a live interactor and hides for
        // null.
        interactableUI.SetActive(interactor);
        activeInteractor = interactor;
    }

    public Interactor GetInteractor()
    {
        return activeInteractor;
    }

    public bool GetHasInteractor()
    {
        return activeInteractor;
    }
}
