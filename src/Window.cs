/*
 * Pressing E while looking at the window deactivates it and plays three sounds: a SoundManager
 * event, the manager's window sound and the local AudioSource.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
    InteractionHandler handler;
    [SerializeField]
    TextDisable interactionText;
    [SerializeField]
    SoundManager Manager;
    [SerializeField]
    AudioSource source;
    // Start is called before the first frame update
    void Start()
    {
        handler = GetComponent<InteractionHandler>();
    }

    // Update is called once per frame
    void Update()
    {
        if(handler.currentlyLookedAt == true)
        {
            interactionText.Enabled = true;
            if(Input.GetKeyDown(KeyCode.E))
            {
                // Deactivating stops later Update calls, but the rest of this one still runs, so
                // each sound plays once.
                gameObject.SetActive(false);
                Manager.SoundEvent(100f, 0.5f);
                Manager.windowSound();
                source.Play();
                
            }
        }
    }

    private void LateUpdate() {
    
    }
}
