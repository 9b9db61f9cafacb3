/*
 * Turns a stopwatch hand once over 300 seconds of the timer and lights one more time point each
 * time the hand passes another 18 degrees, which is every 15 seconds.
 */
using UnityEngine;

public class Stopwatch : MonoBehaviour
{
    float NextTimestep = 18f;
    int NextIndex = 2;
    [SerializeField] Timer timer;
    [SerializeField]GameObject stopwatchTurner;
    [SerializeField]private GameObject TimePoints;
    private Transform[] TimePointsArray;
    [SerializeField] private Material glow;
    // Start is called before the first frame update
    void Start()
    {
        // GetComponentsInChildren includes the TimePoints object's own transform, at index 0.
        TimePointsArray = TimePoints.GetComponentsInChildren<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (stopwatchTurner.transform.localRotation.eulerAngles.y > NextTimestep)
        {
            TimePointsArray[NextIndex].gameObject.GetComponent<MeshRenderer>().material = glow;
            NextIndex ++;
            NextTimestep += 18;
        }
        // At 150 seconds InverseLerp gives 0.5, so the hand sits at 180 degrees.
        stopwatchTurner.transform.localRotation = Quaternion.Euler(0, Mathf.Lerp(0, 360, Mathf.InverseLerp(0, 300, timer._Time)), 0);
       
    }
}
