// Stand-in for the Unity parts that the game's scripts use (Unity is not available here): colliders, sound, animation, UI.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        // the world boxes overlap: position + center, size scaled; rotation is left out
        internal bool Overlaps(Collider other)
        {
            var gap = N.Vector3.Abs(transform.position + center - other.transform.position - other.center)
                - ((N.Vector3)size * transform.localScale + (N.Vector3)other.size * other.transform.localScale) / 2;
            return gap.X < 0 && gap.Y < 0 && gap.Z < 0;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Only shifts the position: unlike Unity's, it is not stopped by other colliders, ignores
        /// slope and step limits, and returns no CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Rigidbody : Component
    {
    }

    public struct ContactPoint
    {
    }

    public class TextAreaAttribute : Attribute
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public List<AudioClip> played = new List<AudioClip>();
        private float end;

        public bool isPlaying => Time.time < end;

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            end = Time.time + clip.length;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class CanvasGroup : Component
    {
        private float a = 1;

        public float alpha
        {
            get => a;
            set => a = Math.Clamp(value, 0, 1);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float minValue;
        public float maxValue = 1;
        private float v;

        public float value
        {
            get => v;
            set => v = Math.Clamp(value, minValue, maxValue);
        }
    }
}
