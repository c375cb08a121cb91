/*
 * Each physics step moves the camera part of the way toward the player while a player is assigned
 * and isFollowing is set.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField]
    public Transform playerPosition;

    [SerializeField]
    public float cameraFollowSpeed = 0.1f;

    [SerializeField]
    public Vector3 cameraOffset;

    public bool isFollowing = true;

    void FixedUpdate()
    {
        if (playerPosition && isFollowing)
        {
            // The target sits 10 units behind the player on z; a factor of 0.1 closes 10% of the
            // remaining gap each step.
            transform.position = Vector3.Lerp(transform.position, playerPosition.position - new Vector3(0, 0, 10), cameraFollowSpeed);
        }
    }
}
