using UnityEngine;

/// <summary>
/// The BC field is never assigned; both callbacks are empty.
/// </summary>
public class Ladder : MonoBehaviour
{
    BoxCollider BC;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
