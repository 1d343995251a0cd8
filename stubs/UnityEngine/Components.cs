// Stand-ins for Unity's engine components and assets that only a device would show: Animator (keeps its
// parameters, reports no state tag), Animation, AudioSource, AudioClip, Camera, Renderer, Material, Shader,
// Texture, Sprite, ParticleSystem, Light. They keep their state and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public int layerCount => 1;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public float GetFloat(string name) => 0f;
        /// <summary>
        /// Triggers are dropped here, unlike Unity, which holds a trigger until a transition uses
        /// it; only bools are kept.
        /// </summary>
        public void SetTrigger(string name) { }
        public void SetLayerWeight(int layerIndex, float weight) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => new AnimatorTransitionInfo();
    }

    public struct AnimatorStateInfo
    {
        /// <summary>
        /// No tag or name ever matches here, while Unity matches the playing state's.
        /// </summary>
        public bool IsTag(string tag) => false;
        public bool IsName(string name) => false;
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime => 0f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool isPlaying => false;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool Play(string animation) => true;
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length => 0f;
    }

    public class AudioClip : Object
    {
        public float length => 0f;
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Found by the object name here, while Unity takes the first enabled camera tagged
                // MainCamera.
                GameObject holder = GameObject.Find("Main Camera");
                return holder == null ? null : holder.GetComponent<Camera>();
            }
        }

        public int pixelHeight => 1080;
        public Rect pixelRect => new Rect(0f, 0f, 1920f, 1080f);
        /// <summary>
        /// Gives the world point back unchanged, while Unity projects it through the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };

        public Material material => mats[0];
        public Material[] materials => mats;
        public Bounds bounds => new Bounds();
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; }
        public void SetFloat(string name, float value) { }
        public void SetTexture(string name, Texture value) { }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object
    {
        public int width => 0;
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Clear() { }
        public bool IsAlive() => playing;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }
}
