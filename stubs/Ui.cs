// Stand-in of the Unity engine for running the game's scripts here: camera, canvas, UI, text,
// pointer events, rendering, sound and animation components, and named assets with no content.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // The player's view: where the camera is and where it looks.
        internal override string[] Shows() => gameObject == null ? new string[2] : new[] { "at " + transform.position, "looks " + transform.forward };
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class MeshRenderer : Component
    {
        public Material material;
        internal override string[] Shows() => new[] { "material " + material?.name };
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetInteger(string name, int value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        /// <summary>
        /// Here mute is not read, so a muted source still shows its clip as playing; Unity would
        /// play it silently.
        /// </summary>
        public void Play() => Host.Show(name + ": plays " + clip?.name);
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour
    {
        internal override string[] Shows() => new[] { enabled ? "on" : "off" };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }

        internal override string[] Shows() => new[] { "sprite " + sprite?.name, "color " + color, "fill " + Host.Decimal(fill) };
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        internal override string[] Shows() => new[] { enabled ? "text \"" + text + "\"" : "text hidden" };
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>
        /// The event system is not kept here, while Unity stores it on the event data.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>
    /// Tells the object the pointer leaves and the one it comes onto, and clicks a Button when
    /// Mouse0 is released over it.
    /// </summary>
    public class EventSystem : Behaviour
    {
        GameObject over;

        void Update()
        {
            GameObject now = Host.Pointer != null && Host.Pointer.activeInHierarchy ? Host.Pointer : null;
            if (now != over)
            {
                var data = new PointerEventData(this);
                over?.components.OfType<IPointerExitHandler>().ToList().ForEach(h => h.OnPointerExit(data));
                now?.components.OfType<IPointerEnterHandler>().ToList().ForEach(h => h.OnPointerEnter(data));
                over = now;
            }
            Button button = now?.GetComponent<Button>();
            // Here a release of Mouse0 over a button clicks it even if the press began elsewhere;
            // Unity needs both press and release on the same button.
            if (button != null && button.enabled && Input.GetKeyUp(KeyCode.Mouse0))
            {
                button.onClick.Invoke();
            }
        }
    }
}
