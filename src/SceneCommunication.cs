/*
 * Holds event slot choices and treasure count; DontDestroyOnLoad keeps it across scene loads.
 */
using UnityEngine;

public class SceneCommunication : MonoBehaviour
{
    public int[] EventSlots;
    public int treasureCount;
    void Awake()
    {

        DontDestroyOnLoad(this.gameObject);
    }
}
