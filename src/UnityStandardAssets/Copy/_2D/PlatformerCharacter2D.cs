using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    /// <summary>
    /// Drives a Rigidbody2D from horizontal input. Needs a child named "GroundCheck", an Animator
    /// with "Ground" and "Speed" parameters, and a Rigidbody2D.
    /// </summary>
    public class PlatformerCharacter2D : MonoBehaviour
    {
        /// <summary>
        /// Radius in world units around GroundCheck.
        /// </summary>
        const float k_GroundedRadius = .2f; // Radius of the overlap circle to determine if grounded
        
        [SerializeField] private float m_MaxSpeed = 10f;    // The fastest the player can travel in the x axis.
        [SerializeField] private float m_JumpForce = 400f;  // Amount of force added when the player jumps.
        [SerializeField] private bool m_AirControl;         // Whether or not a player can steer while jumping;
        [SerializeField] private LayerMask m_WhatIsGround;  // A mask determining what is ground to the character

        private Transform m_GroundCheck;    // A position marking where to check if the player is grounded.
        private bool m_Grounded;            // Whether or not the player is grounded.
        private Animator m_Anim;            // Reference to the player's animator component.
        private Rigidbody2D m_Rigidbody2D;
        private bool m_FacingRight = true;  // For determining which way the player is currently facing.


        private void Awake()
        {
            // Setting up references.
            m_GroundCheck = transform.Find("GroundCheck");
            m_Anim = GetComponent<Animator>();
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
        }


        private void FixedUpdate()
        {
            // Reset each physics step. It stays false unless some ground-layer collider overlaps.
            m_Grounded = false;

            // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
            // This can be done using layers instead but Sample Assets will not overwrite your project settings.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
                // Skips this object's own collider in case it sits on a ground layer.
                if (colliders[i].gameObject != gameObject)
                    m_Grounded = true;
            }
            // Mirrored to the animator; Move also checks this parameter before jumping.
            m_Anim.SetBool("Ground", m_Grounded);
        }

        /// <summary>
        /// move is expected in -1..1 and sets x velocity only, so y keeps gravity and jumps. For
        /// example, 0.5 × 10 = 5 units per second.
        /// </summary>
        public void Move(float move, bool jump)
        {
            //only control the player if grounded or airControl is turned on
            if (m_Grounded || m_AirControl)
            {
                // The Speed animator parameter is set to the absolute value of the horizontal input.
                m_Anim.SetFloat("Speed", Mathf.Abs(move));

                // Move the character
                m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);

                // If the input is moving the player right and the player is facing left...
                if (move > 0 && !m_FacingRight)
                {
                    // ... flip the player.
                    Flip();
                }
                    // Otherwise if the input is moving the player left and the player is facing right...
                else if (move < 0 && m_FacingRight)
                {
                    // ... flip the player.
                    Flip();
                }
            }
            // If the player should jump...
            if (m_Grounded && jump && m_Anim.GetBool("Ground"))
            {
                // Add a vertical force to the player.
                m_Grounded = false;
                // Clearing both flags blocks a second jump force before the next ground check.
                m_Anim.SetBool("Ground", false);
                m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
            }
        }


        private void Flip()
        {
            // Switch the way the player is labelled as facing.
            m_FacingRight = !m_FacingRight;

            // Multiply the player's x local scale by -1.
            Vector3 theScale = transform.localScale;
            // Negating x mirrors the sprite and its children while keeping the scale magnitude.
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
}
