// Stand-in for the Unity engine's post-processing stack: PostProcessingBehaviour (a camera component switched
// on and off by the code) and GraphicsUtils.Destroy.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { }

    public static class GraphicsUtils
    {
        /// <summary>Destroys obj (at once), as the stack does for its own materials and textures.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Object.DestroyImmediate(obj);
        }
    }
}
