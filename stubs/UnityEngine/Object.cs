// A stand-in for the Unity engine: objects, components, the scene they live in and coroutines. Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o)
    {
        return !ReferenceEquals(o, null) && !o.destroyed;
    }
    public static bool operator ==(Object a, Object b)
    {
        return a ? ReferenceEquals(a, b) : !b;
    }
    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    /// <summary>
    /// Destruction is immediate in this stub: the object leaves GameObject.scene at once together
    /// with its components and children. Unity only destroys objects at the end of the current
    /// frame.
    /// </summary>
    public static void Destroy(Object o)
    {
        o.destroyed = true;
        if (o is GameObject g)
        {
            GameObject.scene.Remove(g);
            g.transform.parent = null;
            foreach (Component c in g.GetComponents<Component>())
            {
                c.destroyed = true;
            }
            while (g.transform.childCount > 0)
            {
                Destroy(g.transform.GetChild(0).gameObject);
            }
        }
    }
    public static void DestroyImmediate(Object o)
    {
        Destroy(o);
    }
    public static void DontDestroyOnLoad(GameObject o)
    {
        o.kept = true;
    }

    public static GameObject Instantiate(GameObject original)
    {
        int from = GameObject.scene.Count;
        GameObject copy = GameObject.Copy(original, null);
        copy.name += "(Clone)";
        GameObject.Wake(from);
        return copy;
    }
}

public class GameObject : Object
{
    public static readonly List<GameObject> scene = new List<GameObject>();
    internal static bool building;
    readonly List<Component> components = new List<Component>();
    internal bool kept;
    public string tag = "Untagged";
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        transform.gameObject = this;
        scene.Add(this);
    }

    public bool activeInHierarchy
    {
        get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }
    /// <summary>
    /// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's scripts.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
    }
    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T();
        c.gameObject = this;
        components.Add(c);
        if (!building && scene.Contains(this) && c is MonoBehaviour b)
        {
            b.Send("Awake", null);
        }
        return c;
    }
    public T GetComponent<T>() where T : Component
    {
        return (T)components.Find(c => c is T);
    }
    public T[] GetComponents<T>() where T : Component
    {
        return components.OfType<T>().ToArray();
    }
    public T GetComponentInChildren<T>() where T : Component
    {
        T found = GetComponent<T>();
        for (int i = 0; found == null && i < transform.childCount; i++)
        {
            found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
        }
        return found;
    }

    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
        {
            b.Send(methodName, value);
        }
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return scene.Find(o => o.tag == tag && o.activeInHierarchy);
    }

    internal static GameObject Copy(GameObject original, Transform parent)
    {
        GameObject copy = new GameObject(original.name);
        copy.tag = original.tag;
        copy.activeSelf = original.activeSelf;
        copy.transform.position = original.transform.position;
        copy.transform.parent = parent;
        foreach (Component c in original.components)
        {
            copy.components.Add(c.CopyTo(copy));
        }
        foreach (Transform child in original.transform.children)
        {
            Copy(child.gameObject, copy.transform);
        }
        return copy;
    }

    internal static void Wake(int from)
    {
        foreach (GameObject o in scene.GetRange(from, scene.Count - from))
        {
            foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
            {
                b.Send("Awake", null);
            }
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }
    public T GetComponent<T>() where T : Component
    {
        return gameObject.GetComponent<T>();
    }

    /// <summary>
    /// This is a shallow MemberwiseClone, so fields pointing at the original or its children still
    /// point there. Unity's Instantiate redirects references inside the copied hierarchy to the
    /// copies.
    /// </summary>
    internal Component CopyTo(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 position;
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            if (value is object)
            {
                value.children.Add(this);
                if (!GameObject.scene.Contains(value.gameObject))
                {
                    GameObject.scene.Remove(gameObject);
                }
            }
        }
    }
    public int childCount
    {
        get { return children.Count; }
    }
    public Transform GetChild(int index)
    {
        return children[index];
    }

    /// <summary>
    /// Does nothing here, since this Transform has no rotation. Unity turns the transform to face
    /// the target.
    /// </summary>
    public void LookAt(Transform target)
    {
    }
    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        position = point + Vector3.Rotate(position - point, axis, angle);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;

    public bool isActiveAndEnabled
    {
        get { return this && enabled && gameObject.activeInHierarchy; }
    }
}

public class MonoBehaviour : Behaviour
{
    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public int frame;
        public float time;
    }

    static readonly List<Routine> routines = new List<Routine>();
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        Step(new Routine { owner = this, body = routine });
    }
    public void StartCoroutine(string methodName)
    {
        Send(methodName, null);
    }

    internal void Send(string methodName, object value)
    {
        MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null)
        {
            return;
        }
        object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
        if (m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
        {
            StartCoroutine(routine);
        }
    }

    static void Step(Routine r)
    {
        routines.Remove(r);
        if (r.body.MoveNext())
        {
            r.frame = Time.frameCount + 1;
            r.time = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routines.Add(r);
        }
    }

    internal static void RunRoutines()
    {
        foreach (Routine r in routines.ToArray())
        {
            if (!r.owner)
            {
                routines.Remove(r);
            }
            else if (Time.frameCount >= r.frame && Time.time >= r.time)
            {
                Step(r);
            }
        }
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}
