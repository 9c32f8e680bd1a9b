// Stand-in for the post-processing stack's profile and behaviour: the profile holds the values; no image is drawn.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public ColorGradingModel colorGrading = new ColorGradingModel();
    }

    public class ColorGradingModel
    {
        public bool enabled;
        /// <summary>
        /// Settings start at zero here, not at the stack's defaults.
        /// </summary>
        public Settings settings;

        public struct Settings
        {
            public BasicSettings basic;
            public ChannelMixerSettings channelMixer;
            public TonemappingSettings tonemapping;
        }

        public struct BasicSettings
        {
            public float saturation;
            public float contrast;
        }

        public struct ChannelMixerSettings
        {
            public Vector3 red;
        }

        public struct TonemappingSettings
        {
            public float neutralBlackIn;
            public float neutralBlackOut;
        }
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
