// Stand-in for Unity UI (UnityEngine.UI): Text, Image, Button and Slider keep what the game sets on them;
// nothing is drawn. The host reads Text to show the screen and calls the game's button methods directly.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.Events
{
    // The game only names this namespace (ArenaSettingManager's using); nothing uses an event.
    public class UnityEvent
    {
    }
}
