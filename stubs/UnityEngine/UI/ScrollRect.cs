// Stand-in for Unity's UnityEngine.UI.ScrollRect: a drag moves the content rect by the pointer's
// travel since the drag began (on the enabled axes); while dragging, LateUpdate measures the
// content's velocity, and after release inertia carries it on, slowed by decelerationRate per
// second. No elastic bounds.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;

        [System.NonSerialized] private Vector2 m_Velocity;
        [System.NonSerialized] private bool m_Dragging;
        [System.NonSerialized] private Vector2 m_PointerStartPosition;
        [System.NonSerialized] private Vector2 m_ContentStartPosition;
        [System.NonSerialized] private Vector2 m_PrevPosition;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
        public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }

        public virtual void OnBeginDrag(PointerEventData eventData) {
            if (!isActiveAndEnabled || m_Content == null) return;
            // Unity starts a drag only for the left mouse button and converts the pointer into the
            // viewport's local space; this stub accepts any button and keeps raw screen positions,
            // so travel here is in pixels, not scaled by the canvas.
            m_PointerStartPosition = eventData.position;
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData) {
            if (!m_Dragging || !isActiveAndEnabled || m_Content == null) return;
            Vector2 travel = eventData.position - m_PointerStartPosition;
            Vector2 current = m_Content.anchoredPosition;
            m_Content.anchoredPosition = new Vector2(
                m_Horizontal ? m_ContentStartPosition.x + travel.x : current.x,
                m_Vertical ? m_ContentStartPosition.y + travel.y : current.y);
        }

        public virtual void OnEndDrag(PointerEventData eventData) {
            m_Dragging = false;
        }

        protected virtual void OnDisable() {
            m_Dragging = false;
            m_Velocity = Vector2.zero;
        }

        protected virtual void LateUpdate() {
            if (m_Content == null) return;
            float dt = Time.unscaledDeltaTime;
            if (dt <= 0f) return;
            Vector2 position = m_Content.anchoredPosition;

            if (m_Dragging) {
                if (m_Inertia) {
                    // Ease towards the velocity of the last frame, as the engine does.
                    Vector2 frameVelocity = (position - m_PrevPosition) / dt;
                    float t = System.Math.Min(1f, dt * 10f);
                    m_Velocity = m_Velocity + (frameVelocity - m_Velocity) * t;
                }
            } else if (m_Velocity != Vector2.zero) {
                float vx = Decelerate(m_Horizontal ? m_Velocity.x : 0f, dt);
                float vy = Decelerate(m_Vertical ? m_Velocity.y : 0f, dt);
                m_Velocity = new Vector2(vx, vy);
                position = new Vector2(position.x + vx * dt, position.y + vy * dt);
                m_Content.anchoredPosition = position;
            }
            m_PrevPosition = position;
        }

        private float Decelerate(float speed, float dt) {
            if (!m_Inertia) return 0f;
            speed *= (float)System.Math.Pow(m_DecelerationRate, dt);
            return System.Math.Abs(speed) < 1f ? 0f : speed;
        }
    }
}
