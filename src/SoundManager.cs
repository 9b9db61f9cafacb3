using UnityEngine;

/// <summary>
/// Passes player noise to every listed guard unless the silence event is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    [SerializeField] Guardscript[] enemies;

    public bool SoundDisabled = false;

    [SerializeField] AudioSource windowAudioSource;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void SmokeBomb()
    {

    }

    public void SoundEvent(float intensity, float falloff)
    {
        // Loops over the guards even while disabled and logs once for each guard.
        foreach (Guardscript x in enemies)
        {
            if (!SoundDisabled)
            {
                x.SoundEvent(intensity, falloff);
            }
            else
            {
                Debug.Log("SD");
            }
        }
    }

    //Sound causes guards to move towards where they think it is

    public void windowSound()
    { windowAudioSource.Play(); }
    public void stealSound()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
