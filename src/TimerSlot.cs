/*
 * One target slot on the scheduling screen, holding an event number, 0 for empty, that it copies
 * into the manager's EventSlots every frame. A click while an event is held places it and sends
 * any event it replaces back to its source Slot; a click with nothing held picks this slot's event
 * up again. Pointer enter and exit set the manager's buttonBuffer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class TimerSlot : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler
{
    BoxCollider2D collider;
    Image image;
    Button button;
    [SerializeField] private Sprite emptySlot;
    [SerializeField] private Sprite event1;
    [SerializeField] private Sprite event2;
    [SerializeField] private Sprite event3;
    private TimeEvent attachedEvent;
    public int eventHeld;
    public int Slotnumber;
    [SerializeField]TimeScreenManager manager;
    // Start is called before the first frame update
    void Start()
    {
        collider = GetComponent<BoxCollider2D>();
        image = GetComponent<Image>();
        button = GetComponent<Button>();
        button.onClick.AddListener(timerSlotClick);
        // Makes 2D physics queries report trigger colliders; this is a global setting.
        Physics2D.queriesHitTriggers = true;
    }
    
    
    // Update is called once per frame
    void Update()
    {
        // Slotnumber is one-based: slot 1 writes EventSlots[0].
        manager.EventSlots[Slotnumber - 1] = eventHeld;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        manager.buttonBuffer = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        manager.buttonBuffer = false;

    }
    private void timerSlotClick()
    {

        if (manager.isEventHeld)
        {
            switch (manager.EventHeld)
            {
                case 0:
                    {
                        image.sprite = emptySlot;

                        break;
                    }
                case 1:
                    {
                        image.sprite = event1;
                        break;
                    }
                case 2:
                    {
                        image.sprite = event2;
                        break;
                    }
                case 3:
                    {
                        image.sprite = event3;
                        break;
                    }
            }


            if (eventHeld != 0)
            {
                // Source slots are indexed by event number minus one: replacing event 2 resets
                // slots[1].
                manager.slots[(eventHeld-1)].Reset();
            }
            eventHeld = manager.EventHeld;
            // Clearing the held event means the next click on a filled slot picks up instead of
            // placing.
            manager.EventHeld = 0;
            manager.isEventHeld = false;
        }
        else
        {
            // Picking up empties this slot and makes its event the held one, with no Slot reset.
            if (eventHeld > 0)
            {
                manager.EventHeld = eventHeld;
                manager.isEventHeld = true;
                eventHeld = 0;
                image.sprite = emptySlot;
            }
        }
        
    }
}
