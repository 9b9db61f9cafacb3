using UnityEngine;

/// <summary>
/// Round clock in seconds, advanced in FixedUpdate by the fixed timestep.
/// </summary>
public class Timer : MonoBehaviour
{
    public float _Time;
    public GameObject TimerRoation;
    // Start is called before the first frame update
    void Start()
    {
        _Time = 0;
    }

    void FixedUpdate()
    {
        _Time += Time.deltaTime;
    }
}
