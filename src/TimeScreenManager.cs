/*
 * Tracks which event fills each of three slots and whether one is held, shows the begin-heist
 * button only when all three slots are nonzero, and BeginHeist hands the slots to the tagged "Com"
 * SceneCommunication before loading scene index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;

public class TimeScreenManager : MonoBehaviour
{
    public bool Dark;
    [SerializeField]
    SceneCommunication SC;
    public bool isEventHeld;
    public int EventHeld;
    public int [] EventSlots = new int[3];
    public Slot []slots;
    public bool buttonBuffer;
    bool pressBuffer;
    LayerMask UIMask;
    EventSystem eventSystem;
    [SerializeField]
    Button beginHeistButton;
    void Awake()
    {
        // Every slot starts at zero, so the first LateUpdate hides the button.
        EventSlots = new int[3];
        SC = GetComponent<SceneCommunication>();
    }
    void LateUpdate()
    {
         if(Input.GetKeyDown(KeyCode.Mouse0)  && buttonBuffer == false && isEventHeld == true)
         {
                    // EventHeld counts from 1, so a held event 2 resets slots[1].
                    slots[EventHeld -1].Reset();
                    EventHeld = 0;
                    isEventHeld = false;
         }
         int i = 0;
         bool allFull = true;
         foreach(int b in EventSlots)
         {
             // Any zero entry clears allFull; for example {4, 0, 2} keeps the button hidden.
             if(EventSlots[i] == 0)
             {
                 allFull = false;
             }
             Debug.Log(EventSlots[i]);
             i++;
         }

         if(allFull == true)
         {
             beginHeistButton.gameObject.SetActive(true);
         }
         else
         {
             beginHeistButton.gameObject.SetActive(false);
         }
      }
    public void BeginHeist()
    {
        SC = GameObject.FindGameObjectWithTag("Com").GetComponent<SceneCommunication>();
        SC.EventSlots = EventSlots;
        SceneManager.LoadScene(1);
    }
}
