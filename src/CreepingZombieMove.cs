/*
 * Walks a 2D enemy back and forth and turns it around whenever the edgeCheck circle stops
 * overlapping ground. Update checks the ground first so Movement acts on this frame's result.
 */
using UnityEngine;

public class CreepingZombieMove : MonoBehaviour
{
    public float moveSpeed;
    public bool moveRun;

    [Space]
    public Transform edgeCheck;
    public float edgeCheckRadius;
    public LayerMask whatIsGround;
    public bool grounded;

    Rigidbody2D rb2d;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        GroundCheck();
        Movement();
    }

    void GroundCheck()
    {
        grounded = Physics2D.OverlapCircle(edgeCheck.position, edgeCheckRadius, whatIsGround);
    }

    void Movement()
    {
        if (grounded == false)
        {
            // The direction flips on every frame with no ground found, so a check that stays off
            // ground flips it repeatedly.
            moveRun = !moveRun;
        }

        if (moveRun == true)
        {
            // The sign of the x scale mirrors the sprite toward the travel direction, and the
            // vertical velocity is kept so gravity still applies.
            transform.localScale = new Vector3(0.4f, transform.localScale.y, transform.localScale.z);
            rb2d.velocity = new Vector2(moveSpeed, rb2d.velocity.y);
        }
        else
        {
            transform.localScale = new Vector3(-0.4f, transform.localScale.y, transform.localScale.z);
            rb2d.velocity = new Vector2(-moveSpeed, rb2d.velocity.y);
        }
    }
}
