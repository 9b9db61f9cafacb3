/*
 * Drives a guard through four states kept in a string: Neutral patrols, Search walks to the last
 * known player position, Alerted runs after the player, and Haulting holds the caught player for a
 * set time. Each frame Update raises or lowers two meters, sight from canSeePlayer and sound
 * pushed in from outside through SoundEvent, and the current state compares them with thresholds
 * to switch. The dark and quiet flags of a TimeEventHandler blind the sight meter and show a deaf
 * marker. A capture sets flags on PlayerMovement to freeze the player, and when the hold ends it
 * takes a health point and calls Fog.
 */
using UnityEngine;
using UnityEngine.AI;

public class Guardscript : MonoBehaviour
{
    [SerializeField] private TimeEventHandler isBlind;
    /// <summary>
    /// Index of the patrol point reached last; patrol heads for the one after it, wrapping to 0.
    /// </summary>
    private int LastPatrolPoint = 0;
    [SerializeField]private Transform[] PatrolPoints;
    NavMeshAgent NavAgent;
    [SerializeField]private Transform eye;
    Transform playerHead;
    [SerializeField] private Transform deafear;

    [SerializeField]private float maxAngle;
    [SerializeField]private float MaxViewDistance;
    [SerializeField]private LayerMask visionBlockers;
    [SerializeField] private float SoundFalloff;
    [SerializeField]private float soundDecaySpeed;
    [SerializeField]private float walkSpeed;
    [SerializeField]private float runSpeed;
    
    [Header("DetectionThreshholds")]
    [SerializeField]private float sightSearchThreshold;
    [SerializeField]private float soundSearchThreshold;
    [Header("UI Color")]
    [SerializeField]private Color neutralColor;
    [SerializeField]private Color searchColor;
    [SerializeField]private Color alertColor;

    [SerializeField]private float range;
    [SerializeField] private Health health;

    /// <summary>
    /// Matched by exact string in Update's switch, whose cases are "Neutral", "Search", "Alerted"
    /// and "Haulting".
    /// </summary>
    string GuardState = "Neutral";
    [SerializeField]private float alertDistance = 5;

    [SerializeField]private AudioSource source;
    [SerializeField]private AudioClip walk;
    [SerializeField]private AudioClip run;

    /// <summary>
    /// Search counts this down; at zero or below the guard returns to Neutral.
    /// </summary>
    private float patience = 0;
    [SerializeField] private float patienceTime;

    [SerializeField]private PlayerMovement playerScript;
   
    [SerializeField]private EnemyUI ui;

    [SerializeField]private Animator CharacterAnimator;

    [SerializeField] private Transform headTarget;
    public int _animationState;
    // Start is called before the first frame update
    void Start()
    {

        NavAgent = GetComponent<NavMeshAgent>();
        // The camera's parent is treated as the player body: its position is the one tracked and
        // measured for capture.
        playerHead = Camera.main.transform;
    }

    // Update is called once per frame


    float visionAlert;
    /// <summary>
    /// Sound meter, clamped to 0..1 each frame; reaching 1 counts as hearing the player.
    /// </summary>
    float soundAlert;
    /// <summary>
    /// Last known player position, the destination in Search and Alerted.
    /// </summary>
    Vector3 AlertPoint;
    [SerializeField]private float HaultTime;
    private float HaultTimer;
    private bool AlertPointActive;
    void Update()
    {

        if (Input.GetKey(KeyCode.Mouse1))
        {
            visionAlert = 0;
        }
        
        if (isBlind.quiet)
        {
            deafear.gameObject.SetActive(true);
        }
        else
        {
            deafear.gameObject.SetActive(false);
        }

        // While dark is set the sight meter only drains, even with the player in view.
        if (canSeePlayer() && !isBlind.dark)
        {
            visionAlert += Time.deltaTime;
        }
        else
        {
            visionAlert -= Time.deltaTime;
        }

        // The sight meter is in seconds: with a threshold of 2, two seconds of unbroken sight fill
        // it, and it drains at the same rate.
        visionAlert = Mathf.Clamp(visionAlert, 0, sightSearchThreshold);

        // With soundDecaySpeed 0.5 a full meter empties in two seconds unless SoundEvent keeps
        // adding.
        soundAlert -= Time.deltaTime * soundDecaySpeed;
        soundAlert = Mathf.Clamp(soundAlert, 0, 1); 

        ui.eye.fillAmount = Mathf.InverseLerp(0, sightSearchThreshold, visionAlert);
        ui.ear.fillAmount = Mathf.InverseLerp(0, 1, soundAlert);

        CharacterAnimator.SetInteger("MoveState", _animationState);

        switch (GuardState)
        {
            case "Neutral":
                
                source.clip = walk;
                ui.QuestionMark.fillAmount = 0;
                ui.ExcalamtionMark.fillAmount = 0;

                NavAgent.speed = walkSpeed;
                // With 3 points and LastPatrolPoint 2, next is 3, which is out of range, so it
                // wraps to 0.
                int nextPatrolPoint = LastPatrolPoint + 1;
                if (nextPatrolPoint >= PatrolPoints.Length)
                {
                    nextPatrolPoint = 0;
                }
                NavAgent.SetDestination(PatrolPoints[nextPatrolPoint].position);

                // A point counts as reached once it lies inside this guard's collider bounds; only
                // then does the target advance.
                if(GetComponent<Collider>().bounds.Contains(PatrolPoints[nextPatrolPoint].position))
                {
                    LastPatrolPoint = nextPatrolPoint;
                }
                
                ui.eye.color = neutralColor;
                ui.ear.color = neutralColor;
                
                ui.eye.fillAmount = Mathf.InverseLerp(0, sightSearchThreshold, visionAlert);
                ui.ear.fillAmount = Mathf.InverseLerp(0, 1, soundAlert);

                // Entering Search by sight records where the player stood; entering by sound keeps
                // AlertPoint as SoundEvent set it.
                if(visionAlert >= sightSearchThreshold)
                {
                    GuardState = "Search";
                    AlertPoint = playerHead.parent.transform.position;
                    patience = patienceTime;
                }
                if (soundAlert >= 1)
                {
                    GuardState = "Search";
                    patience = patienceTime;
                }

                _animationState = 2;
                

                break;

            case "Search":
                
                
                ui.ExcalamtionMark.fillAmount = 0;
                ui.QuestionMark.color = searchColor;
                // Clamping keeps the question mark fill within 0..1, so sight cannot bank more
                // than patienceTime.
                patience = Mathf.Clamp(patience, 0, patienceTime);

                
               NavAgent.speed = walkSpeed;
                //glowers the view to show attention
                ui.QuestionMark.fillAmount = Mathf.InverseLerp(0, patienceTime, patience);

                if (visionAlert >= sightSearchThreshold)
                {
                    ui.eye.color = searchColor;
                }
                else
                {
                    ui.eye.color = neutralColor;
                }
                if (soundAlert >= 1)
                {
                    ui.ear.color = searchColor;
                }
                else
                {
                    ui.ear.color = neutralColor;
                }
                if (canSeePlayer()) 
                {
                    AlertPoint = playerHead.parent.transform.position;
                    patience += Time.deltaTime;
                    Debug.Log(patience);
                    
                }

                NavAgent.SetDestination(AlertPoint);
                // This overload limits range to alertDistance instead of MaxViewDistance, so the
                // guard turns Alerted only when the player is both visible and close.
                if (canSeePlayer(alertDistance))
                {
                    GuardState = "Alerted";
                    source.clip = run;
                    source.Play();
                }
                // Patience drains only while both meters are under their thresholds.
                if (soundAlert < 1 && visionAlert < sightSearchThreshold)
                {
                    patience -= Time.deltaTime;

                }
                if (patience <= 0 )
                {
                    GuardState = "Neutral";
                }

                _animationState = 2;


                break;

            case "Alerted":

                source.clip = run;
                NavAgent.speed = runSpeed;

                //gives feedback of alerted-ness
                ui.ExcalamtionMark.fillAmount = 100f;
                ui.QuestionMark.fillAmount = 0;
                ui.eye.color = Color.red;
                // Losing sight for a single frame drops back to Search, which keeps walking to the
                // last AlertPoint.
                if (canSeePlayer())
                {
                    AlertPoint = playerHead.parent.transform.position;
                }
                else
                {
                    GuardState = "Search";
                    source.clip = walk;
                    source.Play();
                }

                // range is measured from the guard to the player body, with no sight check.
                if (Vector3.Distance(transform.position, playerHead.parent.transform.position) < range)
                {
                    //disables players control
                    playerScript.haultedEnemy = headTarget;
                    // While this flag holds, PlayerMovement stops movement and turns the camera
                    // towards headTarget.
                    playerScript.haulted = true;
                    GuardState = "Haulting";
                    HaultTimer = HaultTime;
                }

                NavAgent.SetDestination(AlertPoint);
                _animationState = 3;

                break;

            case "Haulting":
                _animationState = 1;
                HaultTimer -= Time.deltaTime;
                // When the hold ends both meters are reset so the guard does not detect again at
                // once, one health point is taken and the player is freed, with Fog starting the
                // fog timer.
                if (HaultTimer <= 0)
                {
                    GuardState = "Neutral";
                    health.health--;
                    soundAlert = 0;
                    visionAlert = 0;
                    source.clip = walk;
                    source.Play();
                    playerScript.haulted = false;
                    playerScript.Fog();
                }
                break;
        } 
   }

    /// <summary>
    /// True only if the player's head is within maxAngle of the guard's forward direction, within
    /// MaxViewDistance of the eye, and no visionBlockers collider, triggers included, lies between
    /// eye and head.
    /// </summary>
    private bool canSeePlayer()
    {
        Vector3 directionOfPlayer = playerHead.position - eye.position;
        float angleBetweenPlayerAndGuard = Vector3.Angle(transform.forward, directionOfPlayer);

        bool canSeePlayer = true;

        if (angleBetweenPlayerAndGuard > maxAngle)
        {
            canSeePlayer = false;
        }
        if (directionOfPlayer.magnitude > MaxViewDistance)
        {
            canSeePlayer = false;
        }
        RaycastHit hit;

        Physics.Linecast(eye.position, playerHead.position, out hit, visionBlockers, QueryTriggerInteraction.Collide);
        // hit.collider stays null when the line hits nothing.
        if (hit.collider != null)
        {
            canSeePlayer = false;
        }




        return canSeePlayer;
    }

    /// <summary>
    /// Same test with a caller-given range; this Linecast leaves trigger hits to the project's
    /// global setting.
    /// </summary>
    private bool canSeePlayer(float distance)
    {
        Vector3 directionOfPlayer = playerHead.position - eye.position;
        float angleBetweenPlayerAndGuard = Vector3.Angle(transform.forward, directionOfPlayer);

        bool canSeePlayer = true;

        if (angleBetweenPlayerAndGuard > maxAngle)
        {
            canSeePlayer = false;
        }
        if (directionOfPlayer.magnitude > distance)
        {
            canSeePlayer = false;
        }
        RaycastHit hit;

        if (Physics.Linecast(eye.position, playerHead.position, out hit, visionBlockers))
        {
            canSeePlayer = false;

        }
        Debug.Log(hit.collider);

        return canSeePlayer;
    }

    /// <summary>
    /// The added sound is reduced by the distance from the player body to this guard: intensity
    /// 0.3, distance 10 and falloff 0.05 give 0.3 − 0.5 = −0.2, which lowers the meter before
    /// Update clamps it.
    /// </summary>
    public void SoundEvent(float soundIntensity, float distanceFalloff)
    {
        Vector3 DistanceFromEvent = playerHead.parent.transform.position - transform.position;
        soundAlert += soundIntensity - (DistanceFromEvent.magnitude * distanceFalloff);
        // A full meter makes the player's current position the new AlertPoint.
        if(soundAlert >= 1)
        {
            AlertPoint = playerHead.parent.transform.position;
            if(GuardState == "neutral")
            {
                GuardState = "search";
            }
        }
        
    }
}
