// Stand-in for the Unity engine: only what the scripts and the start call. It draws, plays and
// simulates nothing; PlayerLoop runs the scripts on game time, a fixed step a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) =>
        o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

    public static void Destroy(Object obj)
    {
        // Unity destroys at the end of the frame; this stub marks the object and unlinks it and
        // its children at once.
        obj.destroyed = true;
        if (obj is GameObject g)
        {
            GameObject.all.Remove(g);
            g.transform.SetParent(null);
            while (g.transform.childCount > 0) Destroy(g.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Unity also accepts a component and keeps its GameObject; this stub casts, so it works only
    /// with a GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
}

public class GameObject : Object
{
    public static List<GameObject> all = new();
    public Transform transform;
    internal bool kept;
    readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy =>
        activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        if (c is MonoBehaviour m) MonoBehaviour.all.Add(m);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class Transform : Component
{
    /// <summary>
    /// Unlike Unity, position here is not relative to the parent, so moving a parent leaves its
    /// children where they are.
    /// </summary>
    public Vector3 position, localScale = new Vector3(1, 1, 1);
    readonly List<Transform> children = new();

    public Transform parent { get; private set; }

    public void SetParent(Transform p)
    {
        parent?.children.Remove(this);
        parent = p;
        p?.children.Add(this);
    }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    /// <summary>
    /// A zero vector gives NaN parts here, where Unity returns a zero vector.
    /// </summary>
    public Vector3 normalized => this * (1 / MathF.Sqrt(x * x + y * y + z * z));

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public static class Mathf
{
    public static float MoveTowards(float current, float target, float maxDelta) =>
        Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
}

public static class Time
{
    /// <summary>
    /// deltaTime is fixed at 0.02 s a frame, where Unity's varies, and the player loop runs
    /// FixedUpdate exactly once a frame.
    /// </summary>
    public static float time, deltaTime = 0.02f;
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// A coroutine or an invoke.
class Pending
{
    public MonoBehaviour owner;
    public IEnumerator routine;
    public string method;
    public float due;
}

public class MonoBehaviour : Behaviour
{
    public static List<MonoBehaviour> all = new();
    internal static List<Pending> pending = new();
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Resume(new Pending { owner = this, routine = routine });

    public void Invoke(string methodName, float time) =>
        pending.Add(new Pending { owner = this, method = methodName, due = Time.time + time });

    public void CancelInvoke(string methodName) => pending.RemoveAll(p => p.owner == this && p.method == methodName);

    public static void print(object message) => Console.WriteLine(message);

    internal void Call(string methodName) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

    internal static void Resume(Pending p)
    {
        pending.Remove(p);
        if (!p.routine.MoveNext()) return;
        p.due = Time.time + ((p.routine.Current as WaitForSeconds)?.seconds ?? 0);
        pending.Add(p);
    }
}

public static class PlayerLoop
{
    static int frames;

    public static void Frame()
    {
        SceneManagement.SceneManager.LoadPending();
        Time.time = ++frames * Time.deltaTime;
        foreach (var b in Active()) if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
        foreach (var b in Active()) if (!b.started) { b.started = true; b.Call("Start"); }
        foreach (var b in Active()) b.Call("FixedUpdate");
        foreach (var b in Active()) b.Call("Update");
        // A coroutine stops with its object; an invoke waits on while the script exists.
        MonoBehaviour.pending.RemoveAll(p => !p.owner || p.routine != null && !p.owner.gameObject.activeInHierarchy);
        foreach (var p in MonoBehaviour.pending.ToArray())
        {
            if (p.due > Time.time + 0.0001f || !MonoBehaviour.pending.Contains(p)) continue;
            if (p.routine != null) MonoBehaviour.Resume(p);
            else
            {
                MonoBehaviour.pending.Remove(p);
                p.owner.Call(p.method);
            }
        }
        Input.heldBefore = new(Input.held);
    }

    public static void Wait(float seconds)
    {
        for (float end = Time.time + seconds - 0.0001f; Time.time < end;) Frame();
    }

    static MonoBehaviour[] Active()
    {
        MonoBehaviour.all.RemoveAll(b => !b);
        return MonoBehaviour.all.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToArray();
    }
}

public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, int> values;

    static Dictionary<string, int> Values => values ??= File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('='))
            .ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key) => Values.GetValueOrDefault(key);

    public static void SetInt(string key, int value)
    {
        Values[key] = value;
        File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }

    public static void DeleteAll()
    {
        values = new();
        File.Delete(file);
    }
}

public enum KeyCode { Escape }

public static class Input
{
    public static HashSet<KeyCode> held = new(), heldBefore = new();

    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
}

public static class Application
{
    public static bool isQuitting;

    public static void OpenURL(string url) => Console.WriteLine("Opening " + url);

    /// <summary>
    /// Unity ends the program; this only sets the flag that stops the start's command loop.
    /// </summary>
    public static void Quit() => isQuitting = true;

    public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
}

public class AudioSource : Behaviour
{
    public void Play() => Console.WriteLine("Sound: " + gameObject.name);
}

public class Animator : Behaviour
{
    public Dictionary<string, bool> bools = new();

    public void SetBool(string name, bool value) => bools[name] = value;
}

public enum ForceMode { Impulse }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;

    // An impulse on a mass of 1.
    public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
}

public class Collider : Behaviour { }

public class CanvasGroup : Behaviour
{
    public float alpha = 1;
}

public class Camera : Behaviour
{
    const float width = 800, height = 600, fieldOfView = 60;
    public static Camera main;

    // Projects from the camera's position, looking along +z, onto an 800 by 600 screen.
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 d = position - transform.position;
        float f = height / 2 / MathF.Tan(fieldOfView * MathF.PI / 360);
        return new Vector3(width / 2 + f * d.x / d.z, height / 2 + f * d.y / d.z, d.z);
    }
}
