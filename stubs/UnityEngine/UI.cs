// Stand-in for the Unity engine's UI (Text, Slider) and event system: plain components holding what the
// scripts set; there is no pointer here, so none is ever over the UI.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        Color shade;
        internal bool colored;
        public string text = "";

        public Color color
        {
            get => shade;
            set { shade = value; colored = true; }
        }
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() => false;
    }
}
