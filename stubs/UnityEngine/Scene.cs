// Stands in for the Unity engine: plain 2D physics (bodies move by their velocity, no collision
// detection: the host reports collisions), drawing, sound and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    // For a unit mass.
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) =>
            angularVelocity += torque * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);

        /// <summary>
        /// No gravity or drag is applied, so a body keeps its velocity until code changes it,
        /// whereas Unity pulls a dynamic body down by default.
        /// </summary>
        internal void Move()
        {
            if (isKinematic)
                return;
            transform.position += (Vector3)(velocity * Time.deltaTime);
            transform.eulerAngles.z += angularVelocity * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class HingeJoint2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    // A blank placeholder.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    // A played state lasts 0.25 s, then the animator is back in its idle state.
    public class Animator : Behaviour
    {
        string state = "Idle";
        float stateTimeLeft;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName)
        {
            state = stateName;
            stateTimeLeft = 0.25f;
        }

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        internal void Advance()
        {
            stateTimeLeft -= Time.deltaTime;
            if (stateTimeLeft <= 0f)
                state = "Idle";
        }

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    // Prints a line naming its object, so a run shows which sound played.
    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log("sound: " + name);
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();

        /// <summary>
        /// Only adds the camera's x and y, with no projection or screen size, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(position.x + transform.position.x, position.y + transform.position.y, position.z);
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();
    }

    // No sign-in service here: authentication always fails.
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback) => callback(false);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Debug.Log("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // The host says whether the pointer is over the UI.
        public bool pointerOverUI;

        public bool IsPointerOverGameObject(int pointerId = -1) => pointerOverUI;
    }
}
