// Stand-in for Unity, not Unity: materials, renderers, textures, particles, animator parameters, cursor, gizmos and debug log (no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material() { }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        Material mat;
        /// <summary>
        /// With none set, this gives a new blank Material; Unity gives a copy of the shared
        /// material.
        /// </summary>
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { }
    }
    public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { } }
    public class Sprite : Object { public Sprite() { } }

    public static class Graphics
    {
        /// <summary>
        /// Does nothing here; Unity copies the source into the destination through the material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            if (dampTime <= 0f) { floats[name] = value; return; }
            float now = GetFloat(name), t = Math.Min(deltaTime / dampTime, 1f);
            floats[name] = now + (value - now) * t;
        }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        /// <summary>
        /// An unknown name gets the next index from 1 here; Unity returns -1 for a layer it lacks.
        /// </summary>
        public int GetLayerIndex(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int i)) layers[layerName] = i = layers.Count + 1;
            return i;
        }
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out float w) ? w : 0f;
    }

    public enum CursorLockMode { None, Locked, Confined }
    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawRay(Ray r) { }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, not Unity's console.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
