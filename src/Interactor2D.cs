/*
 * Finds the interactable in front of the player by probing a circle placed in the last input
 * direction. InteractorBase polls it every physics step.
 */
using UnityEngine;

public class Interactor2D : InteractorBase
{
    private Vector2 m_FacingDirection = Vector2.down;
    [SerializeField] private float radius = 1f;
    [SerializeField] private float range = 1f; // How far away the position will be from the player
    [SerializeField] private LayerMask layers = 0; // Nothing
    [SerializeField] private bool drawGizmo;

    protected override FindInteractResult FindInteractable()
    {
        // Change facing direction based off of input
        float _HorizontalMove = m_PlayerControls.Player.MoveHorizontal.ReadValue<float>();
        float _VerticalMove = m_PlayerControls.Player.MoveVertical.ReadValue<float>();

        // Horizontal input takes priority over vertical. With no input, the previous facing is
        // kept, so the probe stays where the player last pointed.
        if (_HorizontalMove != 0) // X axis
        {
            // The raw input value is stored unnormalized, so an analog reading of 0.5 puts the
            // probe at half of range.
            m_FacingDirection = new Vector2(_HorizontalMove, 0f);
        }
        else if (_VerticalMove != 0) // Y axis
        {
            m_FacingDirection = new Vector2(0f, _VerticalMove);
        }

        // With layers left at its default the probe matches nothing, so the method returns null.
        var colliders = Physics2D.OverlapCircleAll(transform.position + ((Vector3)m_FacingDirection * range), radius, layers); // Are there any interactables around?
        FindInteractResult result = null;
        IInteractable interactable;
        // The first collider carrying an IInteractable wins and the rest are ignored. Null means
        // nothing usable is in range.
        for (int i = 0; i < colliders.Length; i++)
        {
            interactable = colliders[i].transform.GetComponent<IInteractable>();

            if (interactable != null)
            {
                result = new FindInteractResult();
                result.interactable = interactable;
                result.interactableObject = colliders[i].gameObject;
                break;
            }
        }

        return result;
    }

    private void OnDrawGizmos()
    {
        if (!drawGizmo) return;

        Gizmos.color = Color.blue;
        // Draws the same circle the probe uses so the range and radius can be tuned in the editor.
        Gizmos.DrawWireSphere(transform.position + ((Vector3)m_FacingDirection * range), radius);
    }
}
