// Stand-in for Unity's UI (namespace UnityEngine.UI): a plain replacement holding only the values
// that the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        public float value;
    }
}
