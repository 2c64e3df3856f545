// Stands in for the Unity engine: the host builds the scene and calls Engine.Frame(). No renderer; colliders
// are boxes; directions turn by the yaw (eulerAngles.y) only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Only a GameObject can be copied here; any other Object fails the cast, unlike Unity, which
    /// instantiates components and assets too.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => ((GameObject)original).Clone(position, rotation.eulerAngles);

    public static void Destroy(Object obj, float t) => Engine.Run(Engine.TakeOut((GameObject)obj, t));
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public Animation animation => GetComponent<Animation>();
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public AudioSource audio => GetComponent<AudioSource>();
    public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.FindAll(g => g.tag == tag).ToArray();
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    Component Add(Component component)
    {
        foreach (RequireComponent required in component.GetType().GetCustomAttributes<RequireComponent>())
            if (!components.Any(required.type.IsInstanceOfType))
                Add((Component)Activator.CreateInstance(required.type));
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, SendMessageOptions options = 0, object value = null)
    {
        if (components.OfType<MonoBehaviour>().ToList().Count(behaviour => Engine.Call(behaviour, methodName, value) != null) == 0 && options == 0)
            Debug.LogError("SendMessage " + methodName + " has no receiver");
    }

    /// <summary>
    /// Components are shallow copies made by MemberwiseClone, so their references into the original
    /// hierarchy stay as they are, unlike Unity, which points them at the copies.
    /// </summary>
    internal GameObject Clone(Vector3 position, Vector3 eulerAngles)
    {
        GameObject copy = new GameObject(name) { tag = tag };
        (copy.transform.position, copy.transform.eulerAngles) = (position, eulerAngles);
        foreach (Component component in components.Skip(1))
            copy.Add(component.Copy());
        foreach (Transform child in transform.children)
            child.gameObject.Clone(child.position, child.eulerAngles).transform.SetParent(copy.transform);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public Rigidbody rigidbody => gameObject.rigidbody;
    public AudioSource audio => gameObject.audio;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public Component[] GetComponentsInChildren(Type type) => Below(gameObject).Where(type.IsInstanceOfType).ToArray();
    static IEnumerable<Component> Below(GameObject g) => g.components.Concat(g.transform.children.SelectMany(c => Below(c.gameObject)));
    internal Component Copy() => (Component)MemberwiseClone();
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;
    internal readonly List<Transform> children = new();
    public Quaternion rotation => new Quaternion { eulerAngles = eulerAngles };
    public Vector3 forward => TransformDirection(Vector3.forward);
    /// <summary>
    /// The child is only listed: it does not move with the parent and stays listed under any
    /// earlier parent, unlike Unity.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
    public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);

    public Vector3 TransformDirection(Vector3 v)
    {
        float yaw = eulerAngles.y * MathF.PI / 180, sin = MathF.Sin(yaw), cos = MathF.Cos(yaw);
        return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
    }
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Debug.Log(message);
    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    public void StartCoroutine(string methodName) => Engine.Run((IEnumerator)Engine.Call(this, methodName));
}

public class Collider : Component
{
    public Vector3 size = new Vector3(1, 1, 1);
    public bool isTrigger;
    internal Vector3 min => transform.position - size * 0.5f;
    internal Vector3 max => transform.position + size * 0.5f;
    internal bool Across(Collider other, int axis) => min[axis] < other.max[axis] && max[axis] > other.min[axis];
}

public class CharacterController : Collider
{
    public bool isGrounded;
    /// <summary>
    /// No gravity and no collision here, unlike Unity's SimpleMove, which applies gravity.
    /// </summary>
    public void SimpleMove(Vector3 speed) => transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;

    public void Move(Vector3 motion)
    {
        (float bottom, isGrounded) = (min.y, false);
        transform.position += motion;
        foreach (Collider c in Engine.Colliders().Where(c => !c.isTrigger && bottom >= c.max.y - 0.01f && min.y < c.max.y && Across(c, 0) && Across(c, 2)))
            (transform.position.y, isGrounded) = (c.max.y + size.y / 2, true);
    }
}

public class Camera : Component
{
    /// <summary>
    /// The screen point is taken as an offset from the camera in its yaw frame and the ray always
    /// runs along forward, with no projection as in Unity.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = transform.position + transform.TransformDirection(point), direction = transform.forward };
}

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

    // A box that holds the start is not hit, as in Unity.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        foreach (Collider box in Engine.Colliders())
        {
            float enter = 0, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float a = (box.min[i] - origin[i]) / direction[i], b = (box.max[i] - origin[i]) / direction[i];
                (enter, exit) = (Math.Max(enter, Math.Min(a, b)), Math.Min(exit, Math.Max(a, b)));
            }
            if (enter > 0 && enter <= exit && enter <= maxDistance)
                (maxDistance, hit.collider) = (enter, box);
        }
        return hit.collider != null;
    }

    /// <summary>
    /// A box is tested by the distance of its centre, not by overlap of its bounds as in Unity.
    /// </summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
        Engine.Colliders().Where(box => (layerMask & 1 << box.gameObject.layer) != 0 && Vector3.Distance(box.transform.position, position) <= radius).ToArray();
}

public static class Engine
{
    internal static readonly List<GameObject> scene = new();
    static readonly HashSet<object> started = new(), contacts = new();
    static List<(IEnumerator routine, float due)> coroutines = new();

    internal static IEnumerable<Collider> Colliders() => scene.SelectMany(g => g.components.OfType<Collider>());

    // Null when there is no such method.
    internal static object Call(object target, string methodName, object value = null)
    {
        MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value }) ?? method;
    }

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext())
            coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // Takes a prefab or a destroyed object out of the scene.
    public static GameObject TakeOut(GameObject obj)
    {
        scene.Remove(obj);
        obj.transform.children.ForEach(child => TakeOut(child.gameObject));
        return obj;
    }

    internal static IEnumerator TakeOut(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);
        TakeOut(obj);
    }

    public static void Frame()
    {
        Time.deltaTime = Time.timeScale / 60;
        Time.time += Time.deltaTime;
        List<MonoBehaviour> behaviours = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        behaviours.Where(started.Add).ToList().ForEach(behaviour => Call(behaviour, "Start"));
        behaviours.ForEach(behaviour => Call(behaviour, "Update"));
        var due = coroutines.ToLookup(c => c.due <= Time.time);
        coroutines = due[false].ToList();
        foreach (var coroutine in due[true])
            Run(coroutine.routine);
        // Only the character's object gets the enter message, not the object it touched, and no
        // stay or exit message is sent, unlike Unity.
        foreach (CharacterController character in Colliders().OfType<CharacterController>().ToList())
            foreach (Collider other in Colliders().Where(c => c != character).ToList())
                if (!(character.Across(other, 0) && character.Across(other, 1) && character.Across(other, 2)))
                    contacts.Remove((character, other));
                else if (contacts.Add((character, other)))
                    character.gameObject.SendMessage(other.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", SendMessageOptions.DontRequireReceiver,
                        other.isTrigger ? other : new Collision { collider = other });
    }

    public static void Clear()
    {
        (Time.time, Time.timeScale) = (0, 1);
        scene.Clear();
        started.Clear();
        contacts.Clear();
        coroutines.Clear();
        PlayerPrefs.ints.Clear();
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 down => new Vector3(0, -1, 0);
    public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxDistanceDelta) => from + (to - from) * Math.Min(1, maxDistanceDelta / Distance(from, to));
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Quaternion { public Vector3 eulerAngles; }
public struct Touch { public Vector2 position; }
public struct Ray { public Vector3 origin, direction; }
public struct RaycastHit { public Collider collider; public Transform transform => collider.transform; }
public class Collision { public Collider collider; public GameObject gameObject => collider.gameObject; }
public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
public class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) => this.type = type; }
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
public class Rigidbody : Component { public bool isKinematic; }
public class AnimationState { public float speed = 1; }
public class AudioClip : Object { }

public class Animation : Component
{
    readonly Dictionary<string, AnimationState> states = new();
    string playing;
    /// <summary>
    /// An unknown name makes a new state here, where Unity gives null.
    /// </summary>
    public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();
    public void Play(string animation) => playing = animation;
    public void CrossFade(string animation) => playing = animation;
    public void Stop() => playing = null;
    public bool IsPlaying(string name) => playing == name;
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip.name);
}

public static class Input
{
    public static Touch[] touches = new Touch[0];
    public static string buttonDown;
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    public static bool GetButtonDown(string buttonName) => buttonDown == buttonName;
}

public static class Time
{
    public static float deltaTime, time, timeScale = 1;
}

public static class PlayerPrefs
{
    internal static readonly Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
    /// <summary>
    /// Writes nothing, unlike Unity, which persists the preferences.
    /// </summary>
    public static void Save() { }
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    public static void DrawRay(Vector3 start, Vector3 dir) { }
}
