/*
 * Builds the three scenes in code and registers each builder with Host under build indices 0 to 2,
 * so Host runs one whenever that scene loads. Each builder creates GameObjects, adds components,
 * and then fills the scripts' fields through Set by field name. Planning builds a canvas of three
 * event sources and three clock places around one TimeScreenManager. Heist builds the level, the
 * player, the guard and the HUD, and wires the scripts together only after every object they refer
 * to exists. End builds the result screen and its two buttons.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes in code as the engine does from its scene files, setting the scripts'
/// serialized fields by reflection.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers for Make; a mask is built as 1 &lt;&lt; layer, so Interactable 7 gives 128,
    /// Wall 6 gives 64 and Ground 3 gives 8.
    /// </summary>
    public const int Ground = 3, Wall = 6, Interactable = 7, PlayerLayer = 8, GuardLayer = 9;
    static readonly string[] EventNames = { "Float", "Darkness", "Silence" };
    /// <summary>
    /// One sprite per event type, in EventNames order, so event type t (1 to 3) uses Events[t - 1];
    /// being static, the same Sprite instances are reused each time a scene is built.
    /// </summary>
    static readonly Sprite[] Events = EventNames.Select(n => new Sprite { name = n }).ToArray();
    static readonly Sprite Empty = new Sprite { name = "Empty" };

    public static void Register()
    {
        // The keys must match the indices passed to Host.Start and SceneManager.LoadScene; Program
        // starts with 0, so Planning is built first.
        Host.Scenes[0] = Planning;
        Host.Scenes[1] = Heist;
        Host.Scenes[2] = End;
    }

    /// <summary>
    /// Takes name/value pairs: even positions are field names, odd positions their values, so an
    /// odd count runs past the array's end. GetField searches only the runtime type's instance
    /// fields, public or not, so a misspelt or renamed field gives null and SetValue then throws
    /// when the scene loads.
    /// </summary>
    static void Set(object target, params object[] fieldsAndValues)
    {
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            FieldInfo field = target.GetType().GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object value = fieldsAndValues[i + 1];
            // SetValue does not widen a boxed int into a float field and throws instead, so float
            // fields go through Convert.ToSingle; this is why literals such as 3 or 20 can be
            // passed for float fields. No other field type is converted.
            field.SetValue(target, field.FieldType == typeof(float) ? Convert.ToSingle(value) : value);
        }
    }

    static GameObject Make(string name, float x, float y, float z, Transform parent = null, int layer = 0)
    {
        var made = new GameObject(name) { layer = layer };
        // The parent is set before the position so that x, y, z are read as local to the parent.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static GameObject Ui(string name, float x, float y, Transform parent = null)
    {
        GameObject made = Make(name, x, y, 0, parent);
        // The RectTransform takes over the Transform's slot and keeps the parent and position
        // already set by Make.
        made.AddComponent<RectTransform>();
        return made;
    }

    static BoxCollider Box(GameObject owner, float x, float y, float z, bool trigger = false)
    {
        BoxCollider box = owner.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static AudioSource Sound(GameObject owner, string clip)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static void Planning()
    {
        // Tagged so it can be found by tag later; it is the only object in Planning that carries a
        // tag.
        new GameObject("Com") { tag = "Com" }.AddComponent<SceneCommunication>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = Ui("Canvas", 0, 0);
        var scale = canvas.AddComponent<Canvas>();
        var manager = canvas.AddComponent<TimeScreenManager>();
        var slots = new Slot[3];
        // Type runs from 1 to 3 and array indices from 0 to 2; for example, type 2 puts the
        // Darkness source at (200, 400) and Clock2 at (200, 200).
        for (int type = 1; type <= 3; type++)
        {
            GameObject source = Ui(EventNames[type - 1], 100 * type, 400, canvas.transform);
            source.AddComponent<Image>();
            source.AddComponent<Button>();
            slots[type - 1] = source.AddComponent<Slot>();
            GameObject icon = Ui(EventNames[type - 1] + "Icon", 0, -100, canvas.transform);
            icon.AddComponent<Image>().sprite = Events[type - 1];
            var timeEvent = icon.AddComponent<TimeEvent>();
            // The TimeEvent and its Slot refer to each other, so both components are created
            // before either Set runs.
            Set(timeEvent, "timeScreenManager", manager, "canvas", scale, "eventType", type,
                "BaseSlot", slots[type - 1], "slotInt", type - 1);
            Set(slots[type - 1], "CorrospondingEventImage", timeEvent, "emptySlot", Empty, "filledSlot", Events[type - 1],
                "eventType", type, "manager", manager);
            GameObject place = Ui("Clock" + type, 100 * type, 200, canvas.transform);
            place.AddComponent<Image>();
            place.AddComponent<Button>();
            // Each clock place gets all three event sprites plus its own number from 1 to 3, while
            // TimeEvent's slotInt above runs from 0 to 2.
            Set(place.AddComponent<TimerSlot>(), "emptySlot", Empty, "event1", Events[0], "event2", Events[1],
                "event3", Events[2], "Slotnumber", type, "manager", manager);
        }
        var begin = Ui("BeginHeist", 200, 50, canvas.transform).AddComponent<Button>();
        // The listener goes on the manager's method directly, so pressing BeginHeist calls
        // TimeScreenManager.BeginHeist.
        begin.onClick.AddListener(manager.BeginHeist);
        // The slots array is passed only after the loop has filled all three entries.
        Set(manager, "slots", slots, "beginHeistButton", begin);
    }

    static void Heist()
    {
        // The floor box is centred at y -0.5 with height 1, so its top is at y 0. It is on the
        // Ground layer, the only layer in the player's groundMask.
        Box(Make("Floor", 0, -0.5f, 0, null, Ground), 100, 1, 100);
        // On the Wall layer, the guard's visionBlockers. It spans x -2 to 2 and y 0 to 3 at z 14,
        // between the player at z 0 and the guard at z 20.
        Box(Make("Wall", 0, 1.5f, 14, null, Wall), 4, 3, 1);
        // A trigger box tagged "Ladder", placed behind the player's start position.
        Box(Make("Ladder", 0, 2, -3), 2, 4, 1, true).gameObject.tag = "Ladder";
        GameObject[] lights = { Make("Light1", -5, 4, 10), Make("Light2", 5, 4, 10) };

        GameObject player = Make("Player", 0, 1, 0, null, PlayerLayer);
        var controller = player.AddComponent<CharacterController>();
        var animator = player.AddComponent<Animator>();
        AudioSource walk = Sound(player, "Steps"), run = Sound(player, "Running");
        var movement = player.AddComponent<PlayerMovement>();
        GameObject feet = Make("GroundCheck", 0, -1, 0, player.transform);
        var fog = Make("NoFog", 0, 0, 0, player.transform).AddComponent<Volume>();
        // The camera is a child 0.7 above the player, so it starts at world (0, 1.7, 0), level
        // with the window and the treasure.
        GameObject eyes = Make("Camera", 0, 0.7f, 0, player.transform, PlayerLayer);
        eyes.tag = "MainCamera";
        eyes.AddComponent<Camera>();
        var look = eyes.AddComponent<LookWithMouse>();
        look.playerBody = player.transform;
        // The mask is 1 << 7 = 128, so only objects on the Interactable layer (the Window and the
        // Treasure here) can be reached. Both centres are 3 units from the camera along x.
        Set(look, "InteractionDistance", 3, "InteractionMask", (LayerMask)(1 << Interactable));

        GameObject window = Make("Window", 3, 1.7f, 0, null, Interactable);
        Box(window, 0.2f, 1, 1);
        window.AddComponent<InteractionHandler>();
        var breaking = window.AddComponent<Window>();
        GameObject treasure = Make("Treasure", -3, 1.7f, 0, null, Interactable);
        Box(treasure, 0.5f, 0.5f, 0.5f);
        treasure.AddComponent<InteractionHandler>();
        var stealing = treasure.AddComponent<Treasure>();
        GameObject prompt = Ui("Prompt", 400, 300);
        var prompting = prompt.AddComponent<TextDisable>();
        Set(prompting, "tmp", prompt.AddComponent<TextMeshProUGUI>());
        // The text is set on the component fetched back from the object, the same one handed to
        // TextDisable as tmp.
        prompting.GetComponent<TextMeshProUGUI>().text = "Press E";

        var timer = Make("Timer", 0, 0, 0).AddComponent<Timer>();
        GameObject stopwatch = Ui("Stopwatch", 700, 500);
        GameObject dial = Ui("Dial", 0, 0, stopwatch.transform), points = Ui("TimePoints", 0, 0, stopwatch.transform);
        // Twenty TimePoint children under TimePoints, each with a MeshRenderer, for the Stopwatch
        // that receives TimePoints.
        for (int i = 1; i <= 20; i++)
        {
            Ui("TimePoint" + i, 0, 0, points.transform).AddComponent<MeshRenderer>();
        }
        Set(stopwatch.AddComponent<Stopwatch>(), "timer", timer, "stopwatchTurner", dial, "TimePoints", points,
            "glow", new Material { name = "Glow" });
        var events = Make("TimeEvents", 0, 0, 0).AddComponent<TimeEventHandler>();
        GameObject sounds = Make("SoundManager", 0, 0, 0);
        var soundManager = sounds.AddComponent<SoundManager>();

        GameObject guard = Make("Guard", 0, 1, 20, null, GuardLayer);
        Box(guard, 1, 2, 1);
        guard.AddComponent<NavMeshAgent>();
        AudioSource guardSound = Sound(guard, "GuardSteps");
        var guardAnimator = guard.AddComponent<Animator>();
        var guardscript = guard.AddComponent<Guardscript>();
        GameObject marks = Ui("GuardUI", 0, 1.5f, guard.transform);
        var enemyUi = marks.AddComponent<EnemyUI>();
        // Each call makes a child of GuardUI with an Image. Its four results are assigned straight
        // to EnemyUI's public fields.
        Image Mark(string name) => Ui(name, 0, 0, marks.transform).AddComponent<Image>();
        (enemyUi.eye, enemyUi.ear, enemyUi.QuestionMark, enemyUi.ExcalamtionMark) = (Mark("Eye"), Mark("Ear"), Mark("Question"), Mark("Exclamation"));
        // This mark is not given to EnemyUI; its transform goes to the guard script as deafear.
        Image deafEar = Mark("DeafEar");

        GameObject hud = Ui("HUD", 0, 0);
        GameObject count = Ui("TreasureCount", 50, 550, hud.transform), lives = Ui("Lives", 750, 550, hud.transform);
        count.AddComponent<TextMeshProUGUI>();
        count.AddComponent<TreasureCounter>();
        lives.AddComponent<TextMeshProUGUI>();
        var health = lives.AddComponent<Health>();
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Ui("ClockSlot" + (i + 1), 600 + 50 * i, 500, hud.transform);
            // slotNumber runs from 0 to 2 here, unlike the 1 to 3 numbering of the Planning clock
            // places.
            Set(slot.AddComponent<ClockSlot>(), "slotNumber", i, "event1", Events[0], "event2", Events[1], "event3", Events[2],
                "image", slot.AddComponent<Image>());
        }

        // The player script is wired last because it refers to the fog volume, the sound manager
        // and the look script, all created above. Its groundMask 8 matches only the floor.
        Set(movement, "noFog", fog, "controller", controller, "SM", soundManager, "_Animator", animator, "sprintSpeed", 20,
            "sneakSpeed", 4, "groundCheck", feet.transform, "groundMask", (LayerMask)(1 << Ground), "lookScript", look,
            "walk", walk, "run", run);
        Set(breaking, "interactionText", prompting, "Manager", soundManager, "source", Sound(window, "Shatter"));
        Set(stealing, "TD", prompting, "TC", count.GetComponent<TreasureCounter>(), "value", 100);
        Set(events, "SM", soundManager, "player", movement, "timer", timer, "lights", lights);
        // The sound manager knows a single enemy, the one guard, and plays the alarm from its own
        // AudioSource.
        Set(soundManager, "enemies", new[] { guardscript }, "windowAudioSource", Sound(sounds, "Alarm"));
        // The guard patrols between x 6 and x -6 at z 20, sees up to 20 units within a 60 angle,
        // and its vision is blocked by the Wall layer (mask 64). Its isBlind field receives the
        // TimeEventHandler, and its walk clip is the one already on its own AudioSource.
        Set(guardscript, "isBlind", events, "PatrolPoints", new[] { Make("Patrol1", 6, 1, 20).transform, Make("Patrol2", -6, 1, 20).transform },
            "eye", Make("GuardEye", 0, 0.8f, 0, guard.transform).transform, "deafear", deafEar.transform,
            "maxAngle", 60, "MaxViewDistance", 20, "visionBlockers", (LayerMask)(1 << Wall), "SoundFalloff", 1,
            "soundDecaySpeed", 0.1f, "walkSpeed", 2, "runSpeed", 5, "sightSearchThreshold", 1, "soundSearchThreshold", 1,
            "neutralColor", Color.white, "searchColor", new Color(1, 1, 0), "alertColor", Color.red, "range", 1.5f,
            "health", health, "alertDistance", 5, "source", guardSound, "walk", guardSound.clip,
            "run", new AudioClip { name = "GuardRunning" }, "patienceTime", 5, "playerScript", movement, "ui", enemyUi,
            "CharacterAnimator", guardAnimator, "headTarget", Make("GuardHead", 0, 0.8f, 0, guard.transform).transform, "HaultTime", 2);
    }

    static void End()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var endgame = Make("Endgame", 0, 0, 0).AddComponent<Endgame>();
        GameObject haul = Ui("Haul", 400, 300);
        Set(haul.AddComponent<TreasureDisplay>(), "treasureText", haul.AddComponent<TextMeshProUGUI>());
        // The buttons call Endgame.ResetGame and Endgame.EndGame directly.
        Ui("PlayAgain", 300, 100).AddComponent<Button>().onClick.AddListener(endgame.ResetGame);
        Ui("Quit", 500, 100).AddComponent<Button>().onClick.AddListener(endgame.EndGame);
    }
}
