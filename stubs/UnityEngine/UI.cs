// Stand-in for Unity's UI components: what they hold, with no drawing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Changing these leaves value unclamped, unlike Unity, which clamps again.
        /// </summary>
        public float minValue, maxValue = 1;
        public RectTransform fillRect;
        float Value;

        public float value
        {
            get => Value;
            set => Value = System.Math.Clamp(value, minValue, maxValue);
        }
    }
}
