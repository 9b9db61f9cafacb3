/*
 * A source button for one event type on the scheduling screen: the first click shows the empty
 * sprite and hands eventType to TimeScreenManager as the held event, and Reset fills the slot
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
public class Slot : MonoBehaviour
{
    Button button;
    public RectTransform rect;
    /// <summary>
    /// True while the event is still in this slot; later clicks do nothing until Reset.
    /// </summary>
    bool imageAttached = true;
    Image slotImage;
    [SerializeField]TimeEvent CorrospondingEventImage;
    [SerializeField] private Sprite emptySlot;
    [SerializeField] private Sprite filledSlot;
    [SerializeField] private int eventType;
    [SerializeField] private TimeScreenManager manager;
    // Start is called before the first frame update
    void Start()
    {
        slotImage = GetComponent<Image>();
        slotImage.sprite = filledSlot;

        rect = GetComponent<RectTransform>();

        button = GetComponent<Button>();
        button.onClick.AddListener(buttonClicked);

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void buttonClicked()
    {
        if (imageAttached)
        {
            imageAttached = false;
            slotImage.sprite = emptySlot;
            manager.isEventHeld = true;
            manager.EventHeld = eventType;
            CorrospondingEventImage.isHeld = true;
        }
    }

    /// <summary>
    /// TimerSlot calls this through manager.slots when a placed event is replaced, so that event
    /// can be picked again.
    /// </summary>
    public void Reset()
    {
        imageAttached = true;
        slotImage.sprite = filledSlot;
    }
}
