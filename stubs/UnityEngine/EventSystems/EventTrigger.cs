// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger: scene data that forwards the drag
// events it receives to the entries registered for that event type (each entry a UnityEvent whose
// persistent listeners the scene sets up). Covers the begin-drag and end-drag events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems {
    public enum EventTriggerType {
        BeginDrag = 13,
        EndDrag = 14,
    }

    public class EventTrigger : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry {
            public EventTriggerType eventID = EventTriggerType.BeginDrag;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] private List<Entry> m_Delegates;

        public List<Entry> triggers {
            get { if (m_Delegates == null) m_Delegates = new List<Entry>(); return m_Delegates; }
            set { m_Delegates = value; }
        }

        private void Execute(EventTriggerType id, BaseEventData eventData) {
            foreach (Entry entry in triggers.ToArray())
                if (entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }

        public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
    }
}
