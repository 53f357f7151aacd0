// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the scene's input hub. Here it only
// keeps track of the current one (the last enabled), which pointer event data is built from.
namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour {
        public static EventSystem current { get; set; }

        protected virtual void OnEnable() {
            current = this;
        }

        protected virtual void OnDisable() {
            if (current == this) current = null;
        }
    }
}
