using UnityEngine;

/// <summary>
/// This name hides UnityEngine.Light inside this project's global namespace.
/// </summary>
public class Light : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
