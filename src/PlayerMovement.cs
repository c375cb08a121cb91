/*
 * Moves its object each physics step by the two move axes. It exposes itself, along with the
 * controls it creates and enables in Awake, through a static instance that the UI uses to pause
 * and restore movement.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public static PlayerMovement instance;
    public PlayerControls playerControls;
    [SerializeField]
    private float moveSpeed = 5f;

    private void Awake()
    {
        instance = this;
        // Created here so the Start methods that read it find it ready.
        playerControls = new PlayerControls();
        playerControls.Enable();
    }

    private void FixedUpdate()
    {
        Vector3 _move = new Vector3(playerControls.Player.MoveHorizontal.ReadValue<float>(), playerControls.Player.MoveVertical.ReadValue<float>(), 0);
        // At 5 × 0.02, each held key adds 0.1 a step, and a diagonal moves 0.1 on each axis.
        transform.position += _move * moveSpeed * Time.deltaTime;
    }

    public void EnablePlayerInput()
    {
        playerControls.Player.MoveHorizontal.Enable();
        playerControls.Player.MoveVertical.Enable();
    }
}
