/*
 * Builds the four input actions with their keyboard bindings. PlayerMovement creates and enables
 * one set in Awake, and the UI reads and subscribes to that set through PlayerMovement.instance.
 */
using UnityEngine.InputSystem;

// The game's input actions, as Unity's Input System generates them: a/d and s/w axes, e to interact, i for the inventory.
public class PlayerControls
{
    public PlayerActions Player { get; } = new PlayerActions();

    public class PlayerActions
    {
        public InputAction MoveHorizontal { get; } = new InputAction("MoveHorizontal", InputActionType.Value);
        public InputAction MoveVertical { get; } = new InputAction("MoveVertical", InputActionType.Value);
        public InputAction Interact { get; } = new InputAction("Interact", InputActionType.Button, "<Keyboard>/e");
        public InputAction ToggleInventory { get; } = new InputAction("ToggleInventory", InputActionType.Button, "<Keyboard>/i");

        public PlayerActions()
        {
            // Negative reads -1 and Positive +1, so holding both keys of a pair reads 0.
            MoveHorizontal.AddCompositeBinding("1DAxis").With("Negative", "<Keyboard>/a").With("Positive", "<Keyboard>/d");
            MoveVertical.AddCompositeBinding("1DAxis").With("Negative", "<Keyboard>/s").With("Positive", "<Keyboard>/w");
        }
    }

    public void Enable()
    {
        // Each action is enabled on its own, so the move axes can later be disabled while Interact
        // still fires.
        foreach (InputAction action in new[] { Player.MoveHorizontal, Player.MoveVertical, Player.Interact, Player.ToggleInventory }) action.Enable();
    }
}
