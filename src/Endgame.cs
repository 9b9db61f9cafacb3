using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Endgame : MonoBehaviour
{
    private SceneCommunication Comm;
    // Start is called before the first frame update
    void Start()
    {
        // Unlocks the cursor so the end-screen buttons can be clicked.
        Cursor.lockState = CursorLockMode.None;
        // Needs the persistent "Com" object carried over from earlier scenes.
        Comm = GameObject.FindGameObjectWithTag("Com").GetComponent<SceneCommunication>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ResetGame()
    {
        // The count is reset before reloading, because the "Com" object survives scene loads.
        Comm.treasureCount = 0;
        SceneManager.LoadScene(0);

    }

    public void EndGame()
    {
        Application.Quit();
    }
}
