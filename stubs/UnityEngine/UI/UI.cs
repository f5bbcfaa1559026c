// Stand-in for Unity's UI components (UnityEngine.UI), written for this project's scripts: state
// only, nothing is drawn. Graphic holds a colour; Image a sprite; Text its text; Slider its
// value.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
