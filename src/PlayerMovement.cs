using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Handles movement, noise, fog and the capture view; vertical velocity is replaced each frame by a
/// fixed value, but for a jump's rise.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public Volume noFog;
    public CharacterController controller;

    [SerializeField]private SoundManager SM;

    public float grav;
    public float speed = 12f;
    public float jumpHeight = 2f;
    public float gravity = -10;
    [SerializeField] Animator _Animator;

    [Header("Speed properties")]

    public float sprintSpeed;
    public float sneakSpeed;

    [Header("Headheight properties")]
    public float headHeight = .7f;
    public float sneakHeight = .5f;

    [Header("Ground Collision")]
    public Transform groundCheck;
    public float groundDistance = .4f;
    public LayerMask groundMask;


    [SerializeField] private LookWithMouse lookScript;
    [SerializeField] private AudioSource walk;
    [SerializeField] private AudioSource run;

    public bool floating;
    bool ladderClimb = false;
    Vector3 velocity;
    public bool haulted;
    bool isGrounded;

    public Transform haultedEnemy;

    [SerializeField] private float haultRotateSpeed = 1;

    public float fogLevel;

    // Update is called once per frame
    void Update()
    {
        // Fog() sets fogLevel to 3, so the fog volume is active for about three seconds.
        fogLevel -= Time.deltaTime;

        if(fogLevel <= 0)
        {
            noFog.enabled = true;
        }
        else
        {
            noFog.enabled = false;
        }

        float x;
        float z;

        bool jumping = false;
        bool sprinting = Input.GetKey(KeyCode.LeftShift);
        bool sneaking = Input.GetKey(KeyCode.LeftControl);
        x = Input.GetAxisRaw("Horizontal");

        z = Input.GetAxisRaw("Vertical");

        jumping = Input.GetButtonDown("Jump");

        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

         //How to ground the character
        if (isGrounded && velocity.y < 0)
        {
            velocity.y = -2f;
        }

        Vector3 move = transform.right * x + transform.forward * z;
        move = move.normalized;
        
        //setting default speed and height
        float chosenSpeed = speed;
        float chosenHeight = headHeight;

        //if sprinting, changes number based on speed/crouch/sprint status
        if (sprinting && !sneaking)
        {
            // Sprinting makes louder noise with less falloff than walking; both scale with
            // deltaTime so noise adds up per second.
            SM.SoundEvent(0.5f *Time.deltaTime, 0.01f * Time.deltaTime );
            chosenSpeed = sprintSpeed;
            run.mute = false;
        }
        else
        {
            run.mute = true;
        }
        if (sneaking)
        {
            chosenHeight = sneakHeight;
            chosenSpeed = sneakSpeed;
        }

        if (!sprinting && !sneaking)
        {
            // Walking makes noise even while standing still; only sneaking makes none.
            SM.SoundEvent(0.3f * Time.deltaTime, 0.05f * Time.deltaTime);
        }

        //makes the player look
        if (haulted)
        {
            _Animator.SetBool("GrenadeThrow",true);
            chosenSpeed = 0;
            // Turns the camera toward the capturing guard at up to haultRotateSpeed degrees per
            // frame.
            Quaternion lookRotation = Quaternion.LookRotation(haultedEnemy.transform.position - Camera.main.transform.position, Vector3.up);
            Camera.main.transform.rotation = Quaternion.RotateTowards(Camera.main.transform.rotation, lookRotation, haultRotateSpeed);
            Debug.Log("ge");
            lookScript.haulted = true;
        }
        else
        {
            lookScript.haulted = false;
            _Animator.SetBool("GrenadeThrow", false);
        }
        Camera.main.transform.localPosition = new Vector3(0, chosenHeight, 0);

        controller.Move(move * chosenSpeed * Time.deltaTime);

        if (jumping && isGrounded)
        {
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
        }
        grav = -9;
        if (floating)
        {
            grav = 1f;
        }

        if (ladderClimb)
        {
            Debug.Log("Cunt");
            grav = 5;
        }

        // Fixed vertical speed: -9 normally, +1 when floating, +5 on a ladder; the ladder wins. A
        // jump's rise slows under gravity until it tops out.
        velocity.y = velocity.y > 0 && grav < 0 ? velocity.y + gravity * Time.deltaTime : grav;

        controller.Move(velocity * Time.deltaTime);
        // Only a jump's rise carries on; the float's and the ladder's stop with them.
        if (grav > 0)
        {
            velocity.y = 0;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ladder")
        {
            ladderClimb = true;
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Ladder")
        {
            ladderClimb = false;
        }
    }

    public void Fog()
    {
        fogLevel = 3;
    }
    
}
