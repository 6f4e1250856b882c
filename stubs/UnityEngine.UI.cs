// Stand-in for Unity's UI (UnityEngine.UI): the two components that src/ sets.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }
}
