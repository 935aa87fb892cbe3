// Stand-in for Unity's UI package (UnityEngine.UI): the values of the widgets the game sets and
// reads; nothing is drawn. Not Unity.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>
        /// The Image on the button's own object.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }
}
