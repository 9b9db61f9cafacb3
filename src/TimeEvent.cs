using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Draggable event icon that follows the mouse while its type is held, otherwise sits off-screen.
/// </summary>
public class TimeEvent : MonoBehaviour
{
    bool Activated;
    [SerializeField] TimeScreenManager timeScreenManager;
    [SerializeField]Canvas canvas;
    RectTransform Rect;
    public bool isHeld = false;

    [SerializeField] private int eventType;
    [SerializeField] private Slot BaseSlot;
    [SerializeField] private int slotInt;

    private Slot AttachedSlot;
    void Start()
    {
        GetComponent<Button>();
        Rect = GetComponent<RectTransform>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (timeScreenManager.isEventHeld && timeScreenManager.EventHeld == eventType)
        {

            // The overlay canvas's world space is in screen pixels, as the pointer is.
            Rect.position = Input.mousePosition;
        }
        else
        {
            Rect.position = Vector3.down*100f;
        }
        
    }

    public void returnToBaseSlot()
    {
        
    }
}
