// Stand-in for the Unity engine (the host, not rebuilt): the player loop and the services the scripts call. The host
// registers the scenes, sets the next frame's input and plays frames of a fixed time, so every run is repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    // the next frame's input: touches and keys last for that frame, the tilt until it is set again
    public static readonly List<Touch> touches = new();
    public static readonly HashSet<KeyCode> keys = new();
    public static Vector3 acceleration;
    public static bool quitting { get; internal set; }
    internal static readonly List<GameObject> all = new();
    internal static HashSet<KeyCode> keysLastFrame = new();
    internal static int frame, buildIndex;
    internal static int? sceneToLoad;
    static readonly Dictionary<int, Action> scenes = new();
    static readonly List<(MonoBehaviour owner, IEnumerator steps, int frame, float resumeAt)> routines = new();

    public static IEnumerable<GameObject> Objects => all;

    // scene files are not written: the host gives what makes a build index's objects
    public static void RegisterScene(int buildIndex, Action makeObjects) => scenes[buildIndex] = makeObjects;

    // for a test: no objects, tilt or quitting
    public static void Reset()
    {
        Clear();
        (acceleration, quitting) = (Vector3.zero, false);
    }

    public static void Play(int frames)
    {
        for (int i = 0; i < frames; i++) Frame();
    }

    public static void PlaySeconds(float seconds) => Play((int)Math.Round(seconds / Time.deltaTime));

    // the editor's gizmo pass
    public static void DrawGizmos() => Behaviours().ForEach(b => Send(b, "OnDrawGizmos"));

    static void Frame()
    {
        frame++;
        List<MonoBehaviour> behaviours = Behaviours();
        foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken)) Awake(b);
        foreach (MonoBehaviour b in behaviours.Where(b => !b.started && Running(b)))
        {
            b.started = true;
            Send(b, "Start");
        }
        // one that becomes active during this frame has its first Update in the next
        foreach (MonoBehaviour b in behaviours.Where(Running)) Send(b, "Update");
        foreach (var routine in routines.ToList())
        {
            // as in Unity, a coroutine stops with its object
            if (!Running(routine.owner)) routines.Remove(routine);
            else if (frame > routine.frame && Time.time >= routine.resumeAt)
            {
                routines.Remove(routine);
                StartCoroutine(routine.owner, routine.steps);
            }
        }
        keysLastFrame = new(keys);
        keys.Clear();
        touches.Clear();
        if (sceneToLoad is int index)
        {
            Clear();
            buildIndex = index;
            sceneToLoad = null;
            scenes[index]();
        }
    }

    static List<MonoBehaviour> Behaviours() =>
        Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    static bool Running(MonoBehaviour b) => all.Contains(b.gameObject) && b.gameObject.activeInHierarchy;

    static void Clear()
    {
        all.Clear();
        routines.Clear();
    }

    internal static void Awake(MonoBehaviour b)
    {
        b.awoken = true;
        Send(b, "Awake");
    }

    // as Unity sends its messages: the script's own method of that name, private or not
    static void Send(MonoBehaviour b, string message) =>
        b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);

    // runs to the next yield; it goes on when the seconds it waits for have passed, else next frame
    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
    {
        if (steps.MoveNext()) routines.Add((owner, steps, frame, Time.time + (steps.Current is WaitForSeconds wait ? wait.seconds : 0)));
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at a 60th of a second; Unity's deltaTime is the last frame's measured length.
    /// </summary>
    public const float deltaTime = 1f / 60f;
    public static int frameCount => Engine.frame;
    public static float time => frameCount * deltaTime;
}

public static class Input
{
    public static int touchCount => Engine.touches.Count;
    public static Touch[] touches => Engine.touches.ToArray();
    public static Vector3 acceleration => Engine.acceleration;
    public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.keysLastFrame.Contains(key);
}

public static class Application
{
    /// <summary>
    /// Unity closes the player; this only raises the flag, and frames still queued play on until
    /// the host checks it.
    /// </summary>
    public static void Quit() => Engine.quitting = true; // for the host to stop
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// stands in for the editor's renderer: writes what it would draw
public static class Gizmos
{
    public static Color color;

    public static void DrawSphere(Vector3 center, float radius) =>
        Console.WriteLine(FormattableString.Invariant($"gizmo: sphere at {center}, radius {radius}, colour {color}"));
}
