/*
 * Base for player interactors. Each physics step it asks the subclass for an interactable and
 * remembers it. The Interact input then acts on the remembered target. A use goes through only
 * when both this interactor and the target allow it. OnInteracted fires after the target's
 * OnInteract runs.
 */
using System;
using UnityEngine;

public abstract class InteractorBase : MonoBehaviour
{
    public bool CanInteract { get; set; } = true;
    private IInteractable lookingAt;
    public PlayerControls m_PlayerControls { get; private set; }

    public delegate void InteractionEvent(IInteractable interactable);
    public event InteractionEvent OnInteracted;

    public delegate void InteractionLookAtEvent(GameObject interactableObject, IInteractable interactable, string interactionMessage);

    public event Action OnLookedAway;

    private void Start()
    {
        // PlayerMovement.instance must already exist when Start runs, or this line fails.
        m_PlayerControls = PlayerMovement.instance.playerControls;
        // The lambda reads lookingAt at the moment of the press, not when it is subscribed.
        m_PlayerControls.Player.Interact.started += ctx => Interact(lookingAt);
    }

    private void Interact(IInteractable interactable)
    {
        if (IsLookingAtInteractable() == false) return;

        if (lookingAt.CanInteract && CanInteract)
        {
            interactable.OnInteract(this);
            OnInteracted?.Invoke(interactable);
        }
    }

    public bool IsLookingAtInteractable() => lookingAt != null;

    private void FixedUpdate()
    {
        // While interaction is disabled, lookingAt keeps its last value and no look-away is
        // raised.
        if (!CanInteract) return;

        FindInteractResult findInteractResult = FindInteractable();

        if (findInteractResult is null) // No interactable found
        {
            // OnLookedAway fires only when a target turns into no target. Switching straight from
            // one target to another raises nothing.
            if (lookingAt != null)
            {
                OnLookedAway?.Invoke();
                lookingAt = null;
            }
            return;
        }

        this.lookingAt = findInteractResult.interactable;
    }

    protected abstract FindInteractResult FindInteractable();
}

public class FindInteractResult
{
    public GameObject interactableObject;
    public IInteractable interactable;
}
