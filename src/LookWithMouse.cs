using UnityEngine;

/// <summary>
/// Empty placeholder component.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
/// <summary>
/// First-person camera pitch plus yaw on playerBody, and a ray that marks interactables as looked
/// at.
/// </summary>
public class LookWithMouse : MonoBehaviour
{
    public float mouseSensitivity = 100f;

    [SerializeField]
    private float InteractionDistance;

    [SerializeField]
    private LayerMask InteractionMask;

    public bool haulted = false;
    private Vector3 haultTarget;

    public Transform playerBody;

    float xRotation = 0;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        // Pitch is limited to straight up or straight down.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -90, 90);

        // While haulted, rotation is left to PlayerMovement, though xRotation keeps collecting
        // input.
        if (haulted == false)
        {
            transform.localRotation = Quaternion.Euler(xRotation, 0, 0);
            playerBody.Rotate(Vector3.up * mouseX);
        }
        

        RaycastHit Hit;

        if (Physics.Raycast(new Ray(transform.position, transform.forward), out Hit, InteractionDistance, InteractionMask))
        {
            // Every object on InteractionMask needs an InteractionHandler, or this call throws.
            Hit.transform.GetComponent<InteractionHandler>().currentlyLookedAt = true;
            
        }

    }
}
