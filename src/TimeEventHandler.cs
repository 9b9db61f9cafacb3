/*
 * Runs the level's clock-driven events: at 60, 150 and 240 seconds of the timer it starts the
 * event stored in the matching SceneCommunication slot, and 15 seconds later it undoes it. Event 1
 * turns gravity upward and sets the player floating, 2 switches off the lights and sets dark, and
 * 3 disables sound events and sets quiet, which guards read. After 300 seconds it loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class TimeEventHandler : MonoBehaviour
{

    float eventCounter = 0;
    SceneCommunication SC;
    public bool dark = false;
    public bool quiet = false;
    [SerializeField]SoundManager SM;
    [SerializeField] PlayerMovement player;
    [SerializeField] Timer timer;
    /// <summary>
    /// Phase counter: 0 until the first window ends, 1 after it, 2 after the second.
    /// </summary>
    int eventTriggered = 0;

    [SerializeField] GameObject[] lights;
    // Start is called before the first frame update
    void Start()
    {
        SC = GameObject.FindGameObjectWithTag("Com").GetComponent<SceneCommunication>();
    }

    // Update is called once per frame
    void Update()
    {
        
        // TriggerEvent runs every frame during each window, not just once.
        if(timer._Time > 60 && eventTriggered == 0)
        { TriggerEvent(SC.EventSlots[0]); }
        // Once past 75 seconds both checks pass in the same frame; the clear runs after the
        // trigger, then the phase advances so neither runs again.
        if (timer._Time > 75 && eventTriggered == 0)
        {
            ClearEvent();
            eventTriggered = 1;
        }

        if (timer._Time > 150 && eventTriggered == 1)
        {
            TriggerEvent(SC.EventSlots[1]);
        }
        if (timer._Time > 165 && eventTriggered == 1)
        {
            ClearEvent();
            eventTriggered = 2;
        }

        if (timer._Time > 240 && eventTriggered == 2)
        {
            TriggerEvent(SC.EventSlots[2]);
        }
        if (timer._Time > 255 && eventTriggered == 2)
        {
            ClearEvent();
            eventTriggered = 2;
        }

        if (timer._Time > 300 )
        { SceneManager.LoadScene(2); }


    }

    void gravity()
    {
        player.floating = true;
        // Upward Physics.gravity acts on rigidbodies; the player's CharacterController reads
        // floating instead.
        Physics.gravity = new Vector3(0,1,0);
        
    }

    public void TriggerEvent(int eventNum)
    {
        
        // Any other number, such as 0 for an empty slot, starts nothing.
        switch (eventNum)
        {
            case 1:
                {
                    gravity();
                    break;
                }
            case 2: 
                {
                    lightEvent();
                    break;
                }
                
            case 3:
                {
                    sound();
                    break;
                }

        }
        
        eventCounter = 15;
    }
    private void lightEvent()
    {
        dark = true;
        foreach (GameObject light in lights)
        {
            light.SetActive(false);
        }
        dark = true;
    }

    private void sound()
    {
        SM.SoundDisabled = true;
        quiet = true;
    }

    void ClearEvent()
    {
        quiet = false;
        foreach (GameObject light in lights)
        {
            light.SetActive(true);
        }
        dark = false;
        // Restores a downward gravity of 9.8 whichever event ran.
        Physics.gravity = new Vector3(0,-9.8f,0);
        player.floating = false;
        SM.SoundDisabled = false;
    }

    
    
}
