using UnityEngine;

/// <summary>
/// Look flag set by LookWithMouse each frame and cleared in LateUpdate, so it is true only during
/// frames it is looked at.
/// </summary>
public class InteractionHandler : MonoBehaviour
{
    public bool currentlyLookedAt;
    public bool activated;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        currentlyLookedAt = false;
    }
    public void Interacted()
    {

    }
}
