/*
 * Walks an NPC around its path points in a loop, one coroutine per leg. It pauses while the player
 * stands just ahead or while a conversation is running. SetAnimators snaps any direction to one of
 * four facings for every attached animator.
 */
using System.Collections;
using UnityEngine;

public class NPCController : MonoBehaviour
{
    [SerializeField]
    private Animator[] animators;

    private Vector2 m_LastDirection;
    [SerializeField] private GameObject[] path;
    private int currentPathPoint;
    [SerializeField]
    private float moveSpeed;
    [SerializeField]
    private LayerMask playerLayer;
    [SerializeField]
    private Vector2 startingDirection;

    private bool canMove = true;
    private bool inConversation;
    private Vector2 direction;

    private void Awake()
    {
        SetAnimators(startingDirection, false);
    }

    void Start()
    {
        // With no path points the NPC never moves and Update skips the player check.
        if (path.Length == 0)
        {
            return;
        }
        StartCoroutine(MoveTo(path[currentPathPoint].transform.position));
    }

    private void Update()
    {
        if (path.Length == 0)
        {
            return;
        }
        // The check is a 0.5 radius circle one unit ahead in the current walking direction. A
        // player there stops movement until they leave.
        Collider2D[] _collider = Physics2D.OverlapCircleAll(transform.position + (Vector3)direction, 0.5f, playerLayer);
        if(_collider.Length != 0)
        {
            canMove = false;
        } else
        {
            canMove = true;
        }
    }

    public void SetAnimators(Vector2 _dir, bool _isMoving)
    {
        if (_dir == Vector2.zero) // Ensure 4 directions by default, a down one when not moving
        {
            _dir = Vector2.down;
        }
        else if (Mathf.Abs(_dir.x) > Mathf.Abs(_dir.y)) // Horizontal
        {
            _dir = new Vector2(_dir.x, 0).normalized;
        }
        else // Vertical
        {
            _dir = new Vector2(0, _dir.y).normalized;
        }

        foreach (Animator anim in animators)
        {
            anim.SetFloat("DirectionX", _dir.x);
            anim.SetFloat("DirectionY", _dir.y);
            // IsMoving is written only to animators that have more than two parameters.
            if (anim.parameterCount > 2)
            {
                anim.SetBool("IsMoving", _isMoving);
            }
        }
    }

    IEnumerator MoveTo(Vector3 _pos)
    {
        // MoveTowards lands exactly on the target, so this exact comparison ends the loop.
        while (transform.position != _pos)
        {
            if (canMove && !inConversation)
            {
                transform.position = Vector3.MoveTowards(transform.position, _pos, moveSpeed * Time.deltaTime);
                Vector3 _direction = _pos - transform.position;
                direction = _direction.normalized;
                SetAnimators(_direction, true);
            }
            yield return null;  // wait till next frame
        }

        // After a leg finishes, the next one starts as a new coroutine, and this one ends.
        currentPathPoint++;

        //Do not repeat if there is only one path point
        if (path.Length == 1)
        {
            yield break;
        }

        // Wraps around: with 3 points the order is 0, 1, 2, 0.
        if (currentPathPoint == path.Length)
        {
            currentPathPoint = 0;
        }
        StartCoroutine(MoveTo(path[currentPathPoint].transform.position));
    }

    public void EnterConversation()
    {
        inConversation = true;
    }

    public void ExitConversation()
    {
        inConversation = false;
        // After talking, the NPC turns back to its starting facing.
        SetAnimators(startingDirection, false);
    }
}
