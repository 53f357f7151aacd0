// Stand-in for Unity's UnityEngine.EventSystems BaseEventData and PointerEventData: the data a
// pointer press, release or drag hands to its handlers (the host fills it in for taps and drags).
namespace UnityEngine.EventSystems {
    public class BaseEventData {
        protected readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) {
            m_EventSystem = eventSystem;
        }
    }

    public class PointerEventData : BaseEventData {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        // In the engine this comes from the press raycast's module; here whoever raises the event sets it.
        public Camera pressEventCamera { get; set; }
    }
}
