// Stand-in for Unity, not Unity: what the scripts call, and the frame loop that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    // A destroyed object equals null, as in Unity.
    public static bool operator ==(Object a, Object b) => a?.destroyed != false ? b?.destroyed != false : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        // The copy keeps the original's name, unlike Unity, which adds (Clone), and the rotation
        // argument is ignored.
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        foreach (var c in original.components)
            copy.Add((Component)c.MemberwiseClone());
        return copy;
    }

    public static void Destroy(GameObject obj) {
        // Takes effect at once, unlike Unity, which destroys the object at the end of the current
        // frame.
        obj.destroyed = true;
        Engine.objects.Remove(obj);
    }
}

public class GameObject : Object {
    public string tag;
    public Transform transform = new();
    internal List<Component> components = new();
    internal bool started;

    public GameObject(string name) {
        this.name = name;
        Engine.objects.Add(this);
    }

    internal T Add<T>(T component) where T : Component {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component, new() => Add(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);
    /// <summary>
    /// An undefined tag gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tag == tag).ToArray();

    public void SendMessage(string methodName, params object[] value) {
        // A message no component handles is dropped silently, unlike Unity's default, which logs
        // an error.
        foreach (var b in components.OfType<MonoBehaviour>().ToList())
            Engine.Call(b, methodName, value);
    }
}

public class Transform { public Vector3 position; }

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
    public Coroutine StartCoroutine(string methodName) => (Coroutine)Engine.Call(this, methodName);
}

public class Coroutine {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

public static class Engine {
    internal const float step = 0.02f;
    public static readonly List<GameObject> objects = new();
    static readonly List<Coroutine> coroutines = new();

    // An IEnumerator runs as a coroutine, to its first yield at once.
    internal static object Call(MonoBehaviour b, string method, params object[] args) {
        var result = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        if (result is not IEnumerator routine)
            return result;
        var c = new Coroutine { owner = b, routine = routine, done = !routine.MoveNext() };
        coroutines.Add(c);
        return c;
    }

    static List<T> All<T>() => objects.SelectMany(g => g.components).OfType<T>().ToList();

    public static void Frame() {
        foreach (var g in objects.FindAll(g => !g.started)) {
            g.started = true;
            g.SendMessage("Start");
        }
        objects.ToList().ForEach(g => g.SendMessage("FixedUpdate"));
        Collide();
        objects.ToList().ForEach(g => g.SendMessage("Update"));
        foreach (var a in All<Animator>())
            a.Tick();
        foreach (var c in coroutines.ToList())
            if (c.owner.gameObject.destroyed)
                c.done = true;
            else if (!(c.routine.Current is WaitForSeconds w ? (w.seconds -= step) > 0.001f : c.routine.Current is Coroutine { done: false }))
                c.done = !c.routine.MoveNext();
        coroutines.RemoveAll(c => c.done);
        Input.down.Clear();
        Input.up.Clear();
    }

    // Overlapping enabled boxes send OnCollisionEnter2D to both objects.
    static void Collide() {
        // Contact is sent on every frame the boxes overlap, both ways, unlike Unity, which sends
        // OnCollisionEnter2D only when contact begins.
        var boxes = All<BoxCollider2D>();
        foreach (var a in boxes)
            foreach (var b in boxes)
                if (a != b && a.enabled && b.enabled && a.Overlaps(b))
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
    }
}

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z) {
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion { public static Quaternion identity; }

public record struct Color(float r, float g, float b, float a) {
    public static Color white = new(1, 1, 1, 1), clear;
}

public static class Mathf {
    public static int FloorToInt(float f) => (int)Math.Floor(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random {
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public enum KeyCode { Space, O, P, Q, W }

// Fed by the host; a press or release counts for one frame.
public static class Input {
    public static readonly HashSet<KeyCode> down = new(), up = new();
    public static bool anyKeyDown => down.Count > 0;
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetKeyUp(KeyCode key) => up.Contains(key);
}

public static class Debug {
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public static class Application {
    public static event Action quitting;
    /// <summary>
    /// Only raises quitting: unlike Unity, the process keeps running.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public class Material { public Vector2 mainTextureOffset; }

public class SpriteRenderer : Component { public Color color; }

// No sound: Play marks the source playing.
public class AudioSource : Component {
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class BoxCollider2D : Component {
    public bool enabled = true;
    public Vector2 size = new(1, 1);

    // All run on one line: only x counts.
    internal bool Overlaps(BoxCollider2D other) => Math.Abs(transform.position.x - other.transform.position.x) * 2 < size.x + other.size.x;
}

public class Collision2D { public GameObject gameObject; }

// Keeps bools and state; a clip's end calls its method, as an animation event would.
public class Animator : Component {
    public (string state, float length, string method) clip;
    Dictionary<string, bool> bools = new();
    string state = "";
    float time;

    public bool GetBool(string name) => bools.GetValueOrDefault(name);
    public void SetBool(string name, bool value) => bools[name] = value;
    /// <summary>
    /// Plays the state of that name, unlike Unity, which sets a trigger parameter for transitions.
    /// </summary>
    public void SetTrigger(string name) => Play(name);

    public void Play(string stateName) {
        state = stateName;
        time = 0;
    }

    internal void Tick() {
        if (state == clip.state && (time += Engine.step) >= clip.length) {
            Play("");
            gameObject.SendMessage(clip.method);
        }
    }
}
