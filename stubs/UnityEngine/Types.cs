// Stand-in for the Unity engine (the host, not rebuilt): objects, components and values as far as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Only a GameObject is removed, at once and without its children, and a component passed here
    /// stays. Unity also destroys components, and destroys a GameObject with its children after the
    /// frame's Update loop.
    /// </summary>
    public static void Destroy(Object obj) => Engine.all.Remove(obj as GameObject);
}

public class GameObject : Object
{
    public string name;
    public readonly Transform transform;
    internal readonly List<Component> components = new();
    bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.all.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new() { gameObject = this };
        components.Add(component);
        if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Awake(behaviour);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponentInParent<T>() =>
        gameObject.GetComponent<T>() is T found ? found : transform.parent is null ? default : transform.parent.GetComponentInParent<T>();
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;

    public Vector3 position
    {
        // The parent's rotation and scale are not applied, unlike in Unity.
        get => parent is null ? localPosition : parent.position + localPosition;
        set => localPosition = parent is null ? value : value - parent.position;
    }
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;
    public static void print(object message) => Debug.Log(message);
    public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
}

public class SpriteRenderer : Component
{
    public Color color = new(1, 1, 1, 1);
}

public class Rigidbody : Component
{
    public Vector3 position => transform.position;
    public void MovePosition(Vector3 position) => transform.position = position;
}

public class CanvasGroup : Component { }

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 forward => new(0, 0, 1);
    /// <summary>
    /// A zero vector gives NaN components here, while Unity returns zero.
    /// </summary>
    public Vector3 normalized => this * (1 / MathF.Sqrt(x * x + y * y + z * z));
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// The comparison is exact, unlike Unity, where == also holds for vectors within a tiny
    /// distance of each other.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Color(float r, float g, float b, float a)
{
    public float r = r, g = g, b = b, a = a;
    public override string ToString() => FormattableString.Invariant($"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})");
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-6f;
}

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

public enum TouchPhase { Began, Ended }

public enum KeyCode { Escape }
