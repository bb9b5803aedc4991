// Stand-in for the Unity engine: renderers, materials, textures, sprites, shaders and audio.
// Art and sound are blank: these objects carry names and settings only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>Host API: the shader names that the project holds.</summary>
        public static readonly HashSet<string> known = new HashSet<string>();

        /// <summary>
        /// A new Shader each call; Unity's Shader.Find returns the same shader object every time.
        /// </summary>
        public static Shader Find(string name) => known.Contains(name) ? new Shader { name = name } : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        [NonSerialized] Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            name = source.name;
            floats = new Dictionary<int, float>(source.floats);
        }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float v) ? v : 0f;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
        [NonSerialized] Material own;

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            // The copy keeps the source's name; Unity names it with an " (Instance)" suffix.
            get => own ??= sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
            set => own = value;
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip() { }
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [NonSerialized] double startedAt = -1;

        /// <summary>True from Play until Stop, or until the clip ends when not looping.</summary>
        public bool isPlaying => startedAt >= 0 && (loop || clip == null || Engine.now - startedAt < clip.length);

        /// <summary>
        /// With no clip, Unity plays nothing and isPlaying stays false; here a null clip reads as
        /// playing until Stop.
        /// </summary>
        public void Play() => startedAt = Engine.now;
        public void Stop() => startedAt = -1;
    }
}

namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.DestroyImmediate(obj);
    }
}
