// A plain stand-in for the Unity engine, not Unity itself: objects, components, messages found by
// name, coroutines and the frame loop of shared/GAME.md, with only the members src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Copies a prefab into the scene: name, tag, children, components with their field values.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (Component component in original.components.Skip(1))
            copy.Add((Component)component.MemberwiseClone());
        foreach (Transform child in original.transform.children)
            Instantiate(child.gameObject, child.position, child.rotation).transform.parent = copy.transform;
        return copy;
    }

    /// <summary>
    /// The object and its children go at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    /// <summary>
    /// A prefab is kept out of the scene: it and its children get no messages.
    /// </summary>
    public bool prefab;
    internal bool active = true, destroyed;
    internal List<Component> components = new List<Component>();
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public bool activeInHierarchy => active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        Engine.components.Add(component);
        return component;
    }

    public void SetActive(bool value) => active = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() =>
        transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// Calls the method of that name, private ones included, on each MonoBehaviour of an active object.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        if (activeInHierarchy)
            components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));
    }

    public static GameObject Find(string name) => FindObjectsOfType<Transform>().FirstOrDefault(t => t.gameObject.name == name)?.gameObject;

    public static GameObject FindWithTag(string tag) => FindObjectsOfType<Transform>().FirstOrDefault(t => t.tag == tag)?.gameObject;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
}

/// <summary>
/// position and localPosition are one value; rotation is kept as Euler angles.
/// </summary>
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get => position; set => position = value; }

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform = value;
            value.children.Add(this);
        }
    }

    public Transform GetChild(int index) => children[index];

    public void Rotate(float xAngle, float yAngle, float zAngle) =>
        rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle));

    public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
}

public class Collider : Component
{
}

public class Material
{
    public Color color;
}

public class Renderer : Component
{
    public Material sharedMaterial;
    Material ownMaterial;

    /// <summary>
    /// The first read gives this renderer its own copy of sharedMaterial.
    /// </summary>
    public Material material => ownMaterial ??= new Material { color = sharedMaterial.color };
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class MonoBehaviour : Component
{
    internal bool started;

    /// <summary>
    /// The routine runs at once up to its first yield, then resumes in the frame's coroutine step.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Engine.Resume((this, routine, 0));

    internal void Call(string methodName, object value = null) =>
        GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1))
            ?.Invoke(this, value == null ? null : new[] { value });
}

/// <summary>
/// The frame loop that the host runs.
/// </summary>
public static class Engine
{
    internal static List<Component> components = new List<Component>();
    internal static List<(MonoBehaviour owner, IEnumerator body, int wakeFrame)> routines = new();
    internal static List<GameObject> destroyed = new List<GameObject>();
    static int frame;

    /// <summary>
    /// Forgets every object, coroutine, scene, saved pref and held input, as a new run of the host.
    /// </summary>
    public static void Reset()
    {
        components.Clear();
        routines.Clear();
        SceneManager.scenes.Clear();
        PlayerPrefs.values.Clear();
        Input.held.Clear();
        Input.axes.Clear();
    }

    /// <summary>
    /// Runs one frame; input runs after Start and before Update. Returns whether a scene was loaded.
    /// </summary>
    public static bool Frame(Action input)
    {
        frame++;
        Input.NextFrame();
        List<MonoBehaviour> fresh = Live().Where(b => !b.started).ToList();
        foreach (MonoBehaviour behaviour in fresh)
        {
            behaviour.started = true;
            behaviour.Call("Awake");
            behaviour.Call("OnEnable");
        }
        fresh.ForEach(b => b.Call("Start"));
        input?.Invoke();
        Live().Where(b => b.started).ToList().ForEach(b => b.Call("Update"));
        foreach (var routine in routines.Where(r => r.wakeFrame <= frame && r.owner.gameObject.activeInHierarchy).ToList())
        {
            routines.Remove(routine);
            Resume(routine);
        }
        Live().Where(b => b.started).ToList().ForEach(b => b.Call("LateUpdate"));
        destroyed.ForEach(Kill);
        destroyed.Clear();
        components.RemoveAll(c => c.gameObject.destroyed);
        routines.RemoveAll(r => r.owner.gameObject.destroyed);
        return SceneManager.Load();
    }

    internal static void Resume((MonoBehaviour owner, IEnumerator body, int wakeFrame) routine)
    {
        if (!routine.body.MoveNext())
            return;
        float wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0;
        routine.wakeFrame = frame + Math.Max(1, (int)Math.Ceiling(wait / Time.deltaTime - 0.001));
        routines.Add(routine);
    }

    internal static void Kill(GameObject gameObject)
    {
        gameObject.destroyed = true;
        gameObject.transform.children.ForEach(c => Kill(c.gameObject));
    }

    static List<MonoBehaviour> Live() => components.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList();
}
