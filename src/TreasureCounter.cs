using UnityEngine;
using TMPro;
public class TreasureCounter : MonoBehaviour
{
    public int Treasure;
    TextMeshProUGUI text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
      
    }

    // Update is called once per frame
    void Update()
    {
        // Set every frame, so changes to Treasure show on the next frame.
        text.text = Treasure.ToString();
    }
}
