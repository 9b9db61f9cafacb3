using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the life count; when it is exactly 0, scene index 2 loads.
/// </summary>
public class Health : MonoBehaviour
{
    TextMeshProUGUI text;
    public int health = 3;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        text.text = health.ToString();
        // Only exact equality ends the game, so lives must drop one at a time.
        if (health == 0)
        {
            SceneManager.LoadScene(2);
        }
    }
}
