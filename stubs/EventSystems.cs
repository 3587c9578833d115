// Stand-in for the Unity engine's UnityEngine.EventSystems: not the real engine.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        /// <summary>Set by the host while its pointer is on a UI element it clicked</summary>
        public static bool pointerOverUI;

        private void Awake()
        {
            current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return pointerOverUI;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return pointerOverUI;
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
