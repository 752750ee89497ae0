/*
 * Stand-in for the Unity engine: sprites, renderers, the camera, the animator and audio. Nothing is
 * drawn or played; each holds the state that the host prints, and the animator and the audio
 * source advance with the simulated clock.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // An unknown name makes a new shader here, so this never returns null, while Unity's
            // Shader.Find returns null for a shader it cannot find.
            if (!shaders.ContainsKey(name))
                shaders[name] = new Shader { name = name };
            return shaders[name];
        }
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
        public Material material = new Material { shader = Shader.Find("Sprites/Default") };

        internal override Component CloneFor(GameObject owner)
        {
            SpriteRenderer clone = (SpriteRenderer)base.CloneFor(owner);
            clone.material = new Material { shader = material.shader };
            return clone;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>Named states with their sprite frames and length; the first state added plays from the start.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, (float length, Sprite[] frames)> states = new Dictionary<string, (float, Sprite[])>();
        private Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        private string state;
        private float stateTime;

        public void AddState(string stateName, float length, params Sprite[] frames)
        {
            states[stateName] = (length, frames);
            state ??= stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            // A state that was never added throws a KeyNotFoundException here, while Unity's
            // Animator.Play logs a warning instead.
            stateTime = normalizedTime * states[stateName].length;
        }

        public void SetBool(string parameter, bool value)
        {
            parameters[parameter] = value;
        }

        public bool GetBool(string parameter)
        {
            return parameters.TryGetValue(parameter, out bool value) && value;
        }

        public IEnumerable<string> TrueParameters
        {
            get { return parameters.Where(p => p.Value).Select(p => p.Key); }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { length = state == null ? 0f : states[state].length };
        }

        internal override Component CloneFor(GameObject owner)
        {
            Animator clone = (Animator)base.CloneFor(owner);
            clone.parameters = new Dictionary<string, bool>(parameters);
            return clone;
        }

        /// <summary>Shows the frame that the playing state has reached, then holds the last one.</summary>
        internal override void Step(float deltaTime)
        {
            if (!enabled || state == null || states[state].frames.Length == 0)
                return;
            (float length, Sprite[] frames) = states[state];
            stateTime += deltaTime;
            int frame = length <= 0 ? frames.Length - 1 : System.Math.Min((int)(stateTime / length * frames.Length), frames.Length - 1);
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            if (renderer != null)
                renderer.sprite = frames[frame];
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0f;
            isPlaying = clip != null;
        }

        /// <summary>Playback time runs with the clock times the pitch, and loops or stops at the clip's end.</summary>
        internal override void Step(float deltaTime)
        {
            if (!isPlaying)
                return;
            time += deltaTime * pitch;
            if (time < clip.length)
                return;
            if (loop)
            {
                time %= clip.length;
                return;
            }
            time = 0f;
            isPlaying = false;
        }
    }
}
