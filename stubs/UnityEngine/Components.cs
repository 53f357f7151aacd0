// Stand-in for the Unity engine: built-in components - Renderer/MeshRenderer, Camera (simple perspective or
// orthographic projection), Light, Canvas, AudioSource (plays for the clip's length), AudioListener, Animator.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Shared, m_Instance;
        internal override bool IsOn => enabled;
        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = m_Shared != null ? new Material(m_Shared) { name = m_Shared.name + " (Instance)" } : new Material(Shader.Find("Standard"));
                    m_Shared = m_Instance;
                }
                return m_Instance;
            }
            set { m_Shared = m_Instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        float Focal => Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (orthographic)
            {
                float k = Screen.height * 0.5f / orthographicSize;
                return new Vector3(Screen.width * 0.5f + d.x * k, Screen.height * 0.5f + d.y * k, d.z);
            }
            float f = Focal, z = Math.Abs(d.z) < 1e-6f ? 1e-6f : d.z;
            return new Vector3(Screen.width * 0.5f + d.x / z * f, Screen.height * 0.5f + d.y / z * f, d.z);
        }
        /// <summary>Exact inverse of WorldToScreenPoint: the ray through WorldToScreenPoint(p) passes through p.</summary>
        public Ray ScreenPointToRay(Vector3 s)
        {
            float sx = s.x - Screen.width * 0.5f, sy = s.y - Screen.height * 0.5f;
            if (orthographic)
            {
                float k = orthographicSize / (Screen.height * 0.5f);
                return new Ray(transform.position + transform.rotation * new Vector3(sx * k, sy * k, 0f), transform.forward);
            }
            return new Ray(transform.position, transform.rotation * new Vector3(sx / Focal, sy / Focal, 1f));
        }
    }

    public class Light : Behaviour { }

    /// <summary>A root canvas covers the screen: its RectTransform gets the screen size, centred, when it wakes.</summary>
    public class Canvas : Behaviour
    {
        void Awake()
        {
            if (transform is RectTransform rt && !(rt.parent is RectTransform))
            {
                rt.pivot = new Vector2(0.5f, 0.5f);
                rt.sizeDelta = new Vector2(Screen.width, Screen.height);
                rt.anchoredPosition = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
            }
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_StartedAt;

        float Elapsed => Time.unscaledTime - m_StartedAt;
        /// <summary>True from Play for the clip's length on the simulated clock (for ever when looping).</summary>
        public bool isPlaying => m_Playing && clip != null && isActiveAndEnabled && (loop || Elapsed < clip.length);
        public void Play() { m_Playing = true; m_StartedAt = Time.unscaledTime; }
        public void Stop() { m_Playing = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public void SetInteger(string name, int value) => m_Params[name] = value;
    }
}
