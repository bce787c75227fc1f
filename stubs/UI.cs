// Stand-in for Unity's code: the event system, UI controls and TextMeshPro's text. Nothing is drawn.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        private void OnEnable()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field in this stub: setting it neither clamps nor raises onValueChanged, unlike
        /// Unity.
        /// </summary>
        public float value;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft,
        TopRight
    }

    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
        public TextAlignmentOptions alignment;
    }
}
