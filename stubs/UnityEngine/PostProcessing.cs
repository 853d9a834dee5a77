// Stand-in for Unity, not Unity: post-processing profile, effect settings and volume (values only), and Cinemachine FreeLook axes.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Rendering.PostProcessing
{
    public class ParameterOverride<T> { public T value; }
    public class FloatParameter : ParameterOverride<float> { }

    public class PostProcessEffectSettings : ScriptableObject { }

    public class Bloom : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter(), dirtIntensity = new FloatParameter();
    }
    public class Grain : PostProcessEffectSettings { public FloatParameter intensity = new FloatParameter(); }
    public class LensDistortion : PostProcessEffectSettings { public FloatParameter intensity = new FloatParameter(); }
    public class Vignette : PostProcessEffectSettings { public FloatParameter intensity = new FloatParameter(); }
    public class DepthOfField : PostProcessEffectSettings { public FloatParameter focusDistance = new FloatParameter { value = 10f }; }
    public class ColorGrading : PostProcessEffectSettings { }

    public class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        /// <summary>
        /// A type already in the list gets a second entry here; Unity's profile throws instead.
        /// </summary>
        public T AddSettings<T>() where T : PostProcessEffectSettings
        {
            T s = CreateInstance<T>();
            settings.Add(s);
            return s;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            foreach (PostProcessEffectSettings s in settings)
                if (s is T t) { outSetting = t; return true; }
            outSetting = null;
            return false;
        }
    }

    public class PostProcessVolume : MonoBehaviour { public PostProcessProfile profile; }
}

namespace Cinemachine
{
    public struct AxisState { public float m_MaxSpeed; }

    public class CinemachineFreeLook : MonoBehaviour
    {
        public AxisState m_XAxis;
        public AxisState m_YAxis;
    }
}
