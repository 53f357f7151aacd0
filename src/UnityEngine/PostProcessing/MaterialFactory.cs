/*
 * Caches one Material per shader name: Get creates it from Shader.Find on the first request and
 * returns the same object afterwards, and Dispose destroys every cached material and empties the
 * cache.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                // Nothing is cached on failure, so a later Get searches again.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // Example: "Hidden/Post FX/Bloom" is named "PostFX - Bloom"; with no slash,
                // LastIndexOf gives -1, the index becomes 0 and the whole name is kept.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var mat in m_Materials)
                GraphicsUtils.Destroy(mat.Value);

            // Cleared so a later Get builds new materials instead of returning destroyed ones.
            m_Materials.Clear();
        }
    }
}
