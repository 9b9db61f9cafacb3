/*
 * While this object is looked at, pressing E adds its value to the on-screen counter, copies the
 * new total to the tagged "Com" SceneCommunication, and destroys the object.
 */
using UnityEngine;

public class Treasure : MonoBehaviour
{
    InteractionHandler Handler;
    [SerializeField]
    TextDisable TD;
    [SerializeField]
    TreasureCounter TC;
    [SerializeField]
    int value;
    SceneCommunication comm;
    // Start is called before the first frame update
    void Start()
    {
        Handler = GetComponent<InteractionHandler>();
        comm = GameObject.FindGameObjectWithTag("Com").GetComponent<SceneCommunication>();

    }

    // Update is called once per frame
    void Update()
    {
        if(Handler.currentlyLookedAt == true)
        {
            TD.Enabled = true;
            {
                if(Input.GetKeyDown(KeyCode.E))
                {
                    TC.Treasure += value;
                    // TreasureDisplay reads this total every frame.
                    comm.treasureCount = TC.Treasure;
                    Destroy(gameObject);

                }
            }
        }
    }
}
