/*
 * Shows the treasure total stored on the tagged "Com" SceneCommunication, looking that object up
 * again every frame.
 */
using UnityEngine;
using TMPro;
public class TreasureDisplay : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI treasureText;
    
    SceneCommunication comm;
    // Update is called once per frame
    void Update()
    {
        comm = GameObject.FindGameObjectWithTag("Com").GetComponent<SceneCommunication>();
        treasureText.text = comm.treasureCount.ToString();
        
    }
}
