// Stand-in for the Unity engine's physics, drawing, sound and animation components. Nothing is
// simulated or drawn: what Unity computes is plain state that the host sets. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public float drag;
        public Vector3 velocity;
        public float mass = 1f;
        /// <summary>
        /// Adds force / mass to velocity at once, unlike Unity, which applies a force during the
        /// next physics step, scaled by the step time.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force / mass; }
        /// <summary>
        /// The position is ignored, so no torque results, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public struct WheelHit
    {
        public Vector3 point;
        public float sidewaysSlip;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public float rpm;
        public float motorTorque;
        public float steerAngle;
        public bool isGrounded;
        public WheelHit groundHit;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = isGrounded ? groundHit : new WheelHit();
            return isGrounded;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // The only thing to hit is the flat ground, y = 0.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float t = d.y == 0f ? -1f : -origin.y / d.y;
            if (t < 0f || t > maxDistance) return false;
            hitInfo.point = origin + d * t;
            return true;
        }
    }

    public class Collision
    {
        public Transform transform;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
    }

    public class GUISkin : Object { }

    public class GUIStyle { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public float volume = 1f;
        public AudioClip clip;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // The object is never removed and no sound plays; Unity destroys its one-shot object
            // once the clip ends.
            GameObject oneShot = new GameObject("One shot audio");
            oneShot.transform.position = position;
            oneShot.AddComponent<AudioSource>().clip = clip;
        }
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float normalizedTime;
        public float length;
        internal bool playing;
    }

    // States are made when first asked for; the host may set their length. Nothing is animated.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// An unknown name makes a new empty state here, where Unity gives null.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool Play(string animation) { return this[animation].playing = true; }
        public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
        public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState state) && state.playing; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }
}
