// A stand-in for the Unity engine: the player loop, scene loads, time, input and the engine's services. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine;

public static class Application
{
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static string persistentDataPath;
    public static string loadedLevelName;
    public static bool hasQuit;
    static string pendingLevel;

    public static void LoadLevel(string name)
    {
        Debug.Log("LoadLevel: " + name);
        pendingLevel = name;
    }
    /// <summary>
    /// The stub applies the load at the end of the next Frame call, but the operation it returns
    /// already reports isDone true and progress 1; Unity's operation reports progress until the
    /// load finishes.
    /// </summary>
    public static AsyncOperation LoadLevelAsync(string name)
    {
        LoadLevel(name);
        return new AsyncOperation();
    }
    /// <summary>
    /// This stub only logs the address; Unity opens it.
    /// </summary>
    public static void OpenURL(string url)
    {
        Debug.Log("OpenURL: " + url);
    }
    /// <summary>
    /// This stub only logs and sets hasQuit; Unity shuts the player down.
    /// </summary>
    public static void Quit()
    {
        Debug.Log("Quit");
        hasQuit = true;
    }

    // One frame; true when it ended in a scene load.
    public static bool Frame()
    {
        Time.frameCount++;
        Time.time += Time.deltaTime;
        Call("Start");
        Call("Update");
        MonoBehaviour.RunRoutines();
        Input.pressed = KeyCode.None;
        if (pendingLevel == null)
        {
            return false;
        }
        foreach (GameObject o in GameObject.scene.ToArray())
        {
            if (o.transform.parent == null && !o.kept)
            {
                Object.Destroy(o);
            }
        }
        loadedLevelName = pendingLevel;
        pendingLevel = null;
        int from = GameObject.scene.Count;
        GameObject.building = true;
        if (scenes.TryGetValue(loadedLevelName, out Action build))
        {
            build();
        }
        GameObject.building = false;
        GameObject.Wake(from);
        return true;
    }

    static void Call(string message)
    {
        foreach (GameObject o in GameObject.scene.ToArray())
        {
            foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
            {
                if (b.isActiveAndEnabled && (message == "Start") != b.started)
                {
                    b.started = true;
                    b.Send(message, null);
                }
            }
        }
    }
}

public class AsyncOperation
{
    public bool allowSceneActivation = true;
    public bool isDone = true;
    public float progress = 1;
}

public static class Time
{
    public static float timeScale = 1;
    public static float time;
    public static int frameCount;

    /// <summary>
    /// The frame time is fixed at timeScale divided by 64, for example 0.015625 at scale 1, while
    /// Unity measures the real time between frames.
    /// </summary>
    public static float deltaTime
    {
        get { return timeScale / 64; }
    }
}

public enum KeyCode
{
    None = 0,
    Escape = 27
}

public static class Input
{
    public static KeyCode pressed;

    public static bool GetKeyDown(KeyCode key)
    {
        return key != KeyCode.None && key == pressed;
    }
}

public static class Screen
{
    public static int sleepTimeout;
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

public class AudioListener : Behaviour
{
    public static bool pause;
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public static class JsonUtility
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static string ToJson(object obj)
    {
        return JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
    public static T FromJson<T>(string json)
    {
        return JsonSerializer.Deserialize<T>(json, options);
    }
}

public static class Mathf
{
    public static float Clamp01(float value)
    {
        return Math.Clamp(value, 0, 1);
    }
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }
}
