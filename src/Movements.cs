/*
 * Drives the player character each physics step, either side-scrolling with gravity, jumping and
 * ladder climbing, or top-down with four-way walking, and keeps the animator flags and sprite flip
 * in step with it. Static fields carry the spawn point, position, facing and climb state from
 * SceneChanger into the next scene's Start. currentInstance lets the static setDirection reach the
 * live animator and renderer, and canMove is a global switch that freezes the player.
 */
using UnityEngine;

public class Movements : MonoBehaviour
{
    private float walkSpeed = 2f;
    private float jumpForce = 4f;

    private Rigidbody2D rb;
    private bool isGrounded;
    private Animator animator;
    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// Static, so a door that sets it through setCanClimb makes the player start the next scene
    /// already on a ladder.
    /// </summary>
    private static bool canClimb = false;
    private bool isClimbing;
    /// <summary>
    /// Set from the last ladder entered; StartClimbing treats 0 as no position to snap to.
    /// </summary>
    private float ladderXPosition;

    private static Movements.Direction currentDirection = Direction.RIGHT;

    public enum Direction
    {
        RIGHT,
        LEFT,
        DOWN,
        UP
    };

    private static Movements currentInstance;

    public static bool canMove = true;

    public static Direction startingDirection;

    /// <summary>
    /// Name of a spawn object in the next scene; empty means no spawn was requested.
    /// </summary>
    public static string startingSpawn = "";

    /// <summary>
    /// Vector3.zero means no position was requested, so a real position of exactly zero is ignored.
    /// </summary>
    public static Vector3 startingPos = Vector3.zero;

    public bool isTopDownView;

    // Start is called before the first frame update
    void Start()
    {
        // Must run before any setDirection call, because setDirection reads the animator and
        // renderer through this field.
        currentInstance = this;

        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Each request is consumed by resetting it, so it does not apply again on a later load;
        // when both are set, startingPos runs second and wins.
        if (startingSpawn != "")
        {
            Vector3 pos = GameObject.Find(startingSpawn).transform.position;
            // Only x and y come from the spawn object; this object keeps its own z.
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);
            setDirection(startingDirection);
            startingSpawn = "";
        }

        if (startingPos != Vector3.zero)
        {
            transform.position = startingPos;
            setDirection(startingDirection);
            startingPos = Vector3.zero;
        }

        // With gravity off, top-down movement comes purely from the velocity set each step.
        if (isTopDownView)
        {
            rb.gravityScale = 0f;
        }

        if (canClimb)
        {
            StartClimbing();
        }
    }

    void FixedUpdate()
    {
        isGrounded = IsGrounded();
        // Grounded state is still refreshed while movement is locked, and velocity is zeroed every
        // step so the body cannot drift.
        if (!canMove)
        {
            StopMoving();
            return;
        }
        Move();
    }

    private void StopMoving()
    {
        rb.velocity = Vector2.zero;
        animator.SetBool("isWalking", false);
    }

    public static void setCanClimb(bool _canClimb)
    {
        canClimb = _canClimb;
    }

    public static Movements.Direction GetCurrentDirection()
    {
        return currentDirection;
    }

    public static void setDirection(Movements.Direction direction)
    {
        // Sideways directions only flip the sprite and vertical ones only set the animator flags,
        // so switching between them leaves the other state as it was.
        Animator animator = Movements.currentInstance.animator;
        SpriteRenderer spriteRenderer = Movements.currentInstance.spriteRenderer;
        currentDirection = direction;
        switch (direction)
        {
            case Direction.RIGHT:
                {
                    spriteRenderer.flipX = false;
                    break;
                }
            case Direction.LEFT:
                {
                    spriteRenderer.flipX = true;
                    break;
                }
            case Direction.DOWN:
                {
                    animator.SetBool("isBack", false);
                    animator.SetBool("isFront", true);
                    break;
                }
            case Direction.UP:
                {
                    animator.SetBool("isBack", true);
                    animator.SetBool("isFront", false);
                    break;
                }
        }
    }

    private bool IsGrounded()
    {
        float playerFeetRadius = 0.05f;     // The radius of the circle checking for touching platforms
        // Tests a circle of radius 0.05, placed 0.32 units below the pivot, against the Platform
        // layer only.
        Vector2 playerBottom = new Vector2(transform.position.x, transform.position.y - 0.32f);
        int layerMask = LayerMask.GetMask("Platform");  // Define the layer mask for "Platform" layer
        Collider2D collider = Physics2D.OverlapCircle(playerBottom, playerFeetRadius, layerMask);
        return collider != null;
    }

    private void Climb()
    {
        if (canClimb) {
            // The step that starts climbing returns without moving. After that, ClimbMovements
            // runs every step while the player is on the ladder, and leaving the ladder restores
            // gravity.
            if (!isClimbing && (Input.GetKey(Controls.up) || Input.GetKey(Controls.down))) { 
                StartClimbing();
                return;
            }
            ClimbMovements();
            return;
        }
        if (isClimbing)
        {
            StopClimbing();
        }
    }

    private void StartClimbing()
    {
        // Gravity is turned off and velocity cleared so the body holds still on the ladder between
        // key presses.
        rb.gravityScale = 0f;
        rb.velocity = Vector2.zero;
        isClimbing = true;
        animator.SetBool("isClimbing", true);
        animator.SetBool("isBack", true);
        animator.SetBool("isFront", false);
        if (ladderXPosition != 0)
        {
            transform.position = new Vector3(ladderXPosition, transform.position.y, transform.position.z);
        }
    }
    private void StopClimbing()
    {
        rb.gravityScale = 1f;
        isClimbing = false;
        animator.SetBool("isClimbing", false);
        animator.SetBool("isBack", false);
        animator.SetBool("isFront", false);
    }

    private void ClimbMovements()
    {
        if (Input.GetKey(Controls.up))
        {
            animator.SetBool("isWalking", true);
            // Moves the transform directly by 0.03 per physics step instead of setting velocity.
            transform.position = new Vector2(transform.position.x, transform.position.y + 0.03f);
        }
        else if (Input.GetKey(Controls.down))
        {
            animator.SetBool("isWalking", true);
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.03f);
        }
        else
        {
            animator.SetBool("isWalking", false);
        }
    }

    private void Move()
    {
        if (isTopDownView)
        {
            TopDownViewMovements();
        } else
        {
            SideScrollingMovements();
        }
    }

    private void TopDownViewMovements()
    {
        bool hasMoved = false;

        // Velocity is cleared first so releasing all keys stops the player at once; horizontal
        // input wins over vertical when both are held.
        rb.velocity = Vector3.zero;

        if (Input.GetKey(Controls.right) || Input.GetKey(Controls.left))
        {
            HorizontalMove(Input.GetKey(Controls.right));
            hasMoved = true;
        } else if (isTopDownView && (Input.GetKey(Controls.up) || Input.GetKey(Controls.down)))
        {
            VerticalMove(Input.GetKey(Controls.up));
            hasMoved = true;
        }

        if (!hasMoved)
        {
            Idle();
        }
    }

    private void SideScrollingMovements()
    {
        bool hasMoved = false;
        if (Input.GetKey(Controls.right) || Input.GetKey(Controls.left))
        {
            HorizontalMove(Input.GetKey(Controls.right));
            hasMoved = true;
        }
        if (Input.GetKey(Controls.jump) && isGrounded)
        {
            Jump();
            hasMoved = true;
        }
        // Any airborne step counts as movement, so Idle never zeroes velocity in mid-air.
        if (!isGrounded)
        {
            JumpingAnimation();
            hasMoved = true;
        } else
        {
            animator.SetBool("isJumping", false);
        }

        Climb();

        // Idle also clears vertical velocity, so it runs only when the player is grounded and no
        // key moved them.
        if (!hasMoved)
        {
            Idle();
        }
    }

    private void VerticalMove(bool isUp)
    {
        animator.SetBool("isWalking", true);
        currentDirection = isUp ? Direction.UP : Direction.DOWN;
        if (isUp)
        {
            animator.SetBool("isBack", true);
            animator.SetBool("isFront", false);

            rb.velocity = new Vector3(rb.velocity.x, walkSpeed, 0f);
        } else
        {
            animator.SetBool("isBack", false);
            animator.SetBool("isFront", true);

            rb.velocity = new Vector3(rb.velocity.x, -walkSpeed, 0f);
        }
    }

    private void HorizontalMove(bool isRight)
    {
        animator.SetBool("isWalking", true);
        animator.SetBool("isBack", false);
        animator.SetBool("isFront", false);
        if (isRight)
        {
            // Vertical velocity is kept, so walking does not cancel a jump or a fall.
            rb.velocity = new Vector3(walkSpeed, rb.velocity.y, 0f);
        }
        else
        {
            rb.velocity = new Vector3(-walkSpeed, rb.velocity.y, 0f);
        }
        spriteRenderer.flipX = !isRight;
        currentDirection = isRight ? Direction.RIGHT : Direction.LEFT;
    }

    private void Jump()
    {
        // Sets the upward speed directly to jumpForce rather than adding to it.
        rb.velocity = new Vector3(rb.velocity.x, jumpForce, 0f);
    }

    private void JumpingAnimation()
    {
        animator.SetBool("isWalking", false);
        animator.SetBool("isJumping", true);
        // At exactly zero vertical speed both checks pass and the second one wins, so isMovingUp
        // ends false.
        if (rb.velocity.y >= 0)
        {
            animator.SetBool("isMovingUp", true);
        }
        if (rb.velocity.y <= 0)
        {
            animator.SetBool("isMovingUp", false);
        }
    }

    private void Idle()
    {
        rb.velocity = new Vector3(0f, 0f, 0);
        animator.SetBool("isWalking", false);
    }

    void OnTriggerEnter2D(Collider2D collision) 
    {
        GameObject other = collision.gameObject;

        if (other.GetComponent<Ladder>() != null)
        {
            canClimb = true;
            // Only enables climbing; Climb starts it once up or down is pressed.
            ladderXPosition = other.gameObject.transform.position.x;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;

        if (other.GetComponent<Ladder>() != null) { 
            // The next Climb call then stops any climb in progress.
            canClimb = false;
        }
    }

}
