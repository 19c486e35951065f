/*
 * Moves the player with a CharacterController relative to the camera's heading, smoothly turning
 * toward the input direction, and applies jumping and gravity through a separate vertical
 * velocity. Holding C switches to the crouch animation and speed. Hitting an object tagged Bullet
 * shows the game over screen.
 */
using UnityEngine;

public class ThirdPersonController : MonoBehaviour
{
    public GameManager gm;
    public CharacterController controller;
    public Animator playerAnim;
    public Transform cam;
    public Transform groundCheck;
    public LayerMask groundMask;
    public float speed = 12f;
    public float gravity = -19.62f;
    public float jumpHeight = 3f;
    public float groundDist = 0.4f;
    public float turnSmoothTime = 0.1f;

    private Vector3 velocity;
    private bool isGrounded;
    private bool isCrouching;
    private float walkSpeed;
    private float turnSmoothVelocity;

    void Update()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDist, groundMask);
        if (isGrounded && velocity.y <0)
        {
            // A small downward speed while grounded keeps the controller pressed to the ground
            // instead of letting the fall speed keep growing.
            velocity.y = -2f;
        }
        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");
        playerAnim.SetFloat("Vertical", Input.GetAxis("Vertical"));
        playerAnim.SetFloat("Horizontal", Input.GetAxis("Horizontal"));
        Vector3 direction = new Vector3 (x, 0f, z).normalized;
        if (direction.magnitude >= 0.1f)
        {
            // Adds the camera's yaw to the input angle; for example, pressing right (x 1, z 0)
            // with the camera at yaw 90 gives a target of 180 degrees.
            float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + cam.eulerAngles.y;
            float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);
            transform.rotation = Quaternion.Euler(0f, angle, 0f);
            Vector3 movDir = Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;
            controller.Move(movDir.normalized * speed * Time.deltaTime);
            if (Input.GetButtonDown("Jump") && isGrounded){
                // From v squared equals 2gh: with jumpHeight 3 and gravity -19.62, the take-off
                // speed is the square root of 117.72, about 10.85.
                velocity.y = Mathf.Sqrt (jumpHeight * -2f * gravity);
            }
        }
        // Gravity and the vertical move apply every frame; only the jump needs movement input.
        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
        // Holding C crouches at speed 3; letting go restores the speed from before the crouch.
        if(Input.GetKey(KeyCode.C) && !isCrouching){
            playerAnim.SetBool("isHiding", true);
            walkSpeed = speed;
            speed = 3f;
            isCrouching = true;
        }
        if(!Input.GetKey(KeyCode.C) && isCrouching){
            playerAnim.SetBool("isHiding", false);
            speed = walkSpeed;
            isCrouching = false;
        }
    }
    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "Bullet"){
            gm.GameOverScreen();
        }
    }
}
