/*
 * Shows the event chosen for one clock slot: on start it reads this slot's entry from the
 * persistent SceneCommunication object tagged "Com" and picks the matching sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClockSlot : MonoBehaviour
{
    private SceneCommunication SC;
    [SerializeField] private int slotNumber;


    [SerializeField] private Sprite event1;
    [SerializeField] private Sprite event2;
    [SerializeField] private Sprite event3;

    [SerializeField] private Image image;
    // Start is called before the first frame update
    void Start()
    {
        SC = GameObject.FindGameObjectWithTag("Com").GetComponent<SceneCommunication>();
        // slotNumber is a zero-based index into EventSlots; any value other than 1, 2 or 3, such
        // as 0, leaves the sprite as it was.
        switch (SC.EventSlots[slotNumber])
        {
            case 1:
                image.sprite = event1;
                break;
            case 2:
                image.sprite = event2;
                break;
            case 3:
                image.sprite = event3;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
