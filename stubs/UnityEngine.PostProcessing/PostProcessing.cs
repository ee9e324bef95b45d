// Stand-in for the post-processing stack, a part of the renderer: the profile's bloom settings are
// kept, not drawn; GraphicsUtils.Destroy destroys the object.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : Object
    {
        public BloomModel bloom = new BloomModel();
    }

    public class BloomModel
    {
        public struct BloomSettings
        {
            public float intensity;
        }

        public struct Settings
        {
            public BloomSettings bloom;
        }

        public Settings settings { get; set; }
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
