// Stand-in for Unity's UnityEngine.UI Graphic, Text, Image and RawImage: the drawable UI
// components. Nothing is drawn; each keeps what it would show (colour, string, sprite, texture),
// and enabled comes from Behaviour.
namespace UnityEngine.UI {
    public abstract class Graphic : MonoBehaviour {
        [SerializeField] protected Color m_Color = Color.white;

        public virtual Color color {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Text : Graphic {
        [SerializeField] protected string m_Text = string.Empty;

        // As in the engine, null is stored as the empty string.
        public virtual string text {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    public class Image : Graphic {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class RawImage : Graphic {
        [SerializeField] private Texture m_Texture;

        public Texture texture {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }
}
