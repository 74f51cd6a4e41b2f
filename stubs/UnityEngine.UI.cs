// Stand-in for Unity's UI package (UnityEngine.UI): the labels, images and inputs the scripts use,
// each with its rectTransform.
namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
        public RectTransform rectTransform { get; } = new RectTransform();
    }

    public class Text : UIBehaviour
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public Color color;
    }

    public class Image : UIBehaviour
    {
        public Color color;
        public Sprite sprite;
    }

    public class Toggle : UIBehaviour
    {
        public bool isOn;
    }

    public class Slider : UIBehaviour
    {
        public float value;
    }

    public class InputField : UIBehaviour
    {
        public string text = string.Empty;
    }
}
