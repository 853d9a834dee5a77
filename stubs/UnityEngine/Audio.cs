// Stand-in for Unity, not Unity: audio clips, sources and mixer, and video clips and players (timing only, no sound or picture).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = lengthSamples / (float)frequency };
    }

    public static class AudioSettings
    {
        public static double dspTime => Time.realtimeSinceStartupAsDouble;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        bool playing;
        double startTime;

        public bool isPlaying => playing && clip != null && (loop || AudioSettings.dspTime < startTime + clip.length);

        public void Play() => PlayScheduled(AudioSettings.dspTime);
        public void PlayScheduled(double time)
        {
            if (clip == null) return;
            playing = true;
            startTime = time;
        }
        public void Stop() => playing = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public AudioMixer() { }
        /// <summary>
        /// Any name is stored and reported as set, unlike Unity, where a parameter the mixer does
        /// not expose gives false; GetFloat here fails only for a name never set.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; }
        public VideoClip(double length) { this.length = length; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        public VideoClip clip { get; set; }
        public bool isPlaying { get; private set; }
        float startTime;

        public void Prepare() { }
        public void Play() { isPlaying = true; startTime = Time.unscaledTime; }

        void Update()
        {
            if (!isPlaying) return;
            double length = clip != null ? clip.length : 0;
            if (Time.unscaledTime - startTime < length) return;
            isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}
