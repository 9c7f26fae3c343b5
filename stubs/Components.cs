// Stand-in for Unity's built-in components and physics (Collider2D, BoxCollider2D, Physics2D,
// Rigidbody2D, Collision2D, Physics, CharacterController, Camera, Animator, AudioSource,
// SpriteRenderer), assets (AudioClip, Sprite) and script attributes, written from the game's calls.
// There is no physics solver, renderer or sound device: bodies move by their velocity and sounds
// played are kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size => new Vector2(0f, 0f);

        internal bool Overlaps(Vector2 center, float radius)
        {
            Vector3 position = transform.position;
            Vector3 scale = transform.lossyScale;
            // Rotation is ignored and the box stays axis-aligned, unlike Unity's colliders.
            float dx = Math.Max(Math.Abs(center.x - position.x) - Math.Abs(Size.x * scale.x) / 2f, 0f);
            float dy = Math.Max(Math.Abs(center.y - position.y) - Math.Abs(Size.y * scale.y) / 2f, 0f);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Size => size;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Host.objects.Where(o => o.Live && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components)
                .OfType<Collider2D>().Where(c => c.enabled && c.Overlaps(point, radius)).ToArray();
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * (Time.fixedDeltaTime / mass);
        }
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Moves straight by motion with no collision or step handling, unlike Unity's
        /// CharacterController.Move.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object value) && (bool)value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public readonly List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// Only records the clip and makes no sound; volumeScale is ignored, where Unity plays the
        /// clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            played.Add(clip);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored and AddComponent never reads this attribute, so the required
        /// component is not added as Unity would add it.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
