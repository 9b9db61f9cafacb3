using TMPro;
using UnityEngine;

/// <summary>
/// Text shows only during frames when some script sets Enabled before Update; LateUpdate clears the
/// flag.
/// </summary>
public class TextDisable : MonoBehaviour
{
    public bool Enabled;

    [SerializeField]
    private TextMeshProUGUI tmp;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        tmp.enabled = false;
        if (Enabled)
        {
            tmp.enabled = true;
        }
    }

    void LateUpdate()
    {
        Enabled = false;
    }
}
