// Stand-in for Unity's Debug, Application, Screen, Time, Camera, ParticleSystem and audio (UnityEngine.Debug and friends).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine;

public enum LogType { Error, Warning = 2, Log, Exception }
public enum TextAnchor { MiddleCenter = 4 }
public enum HorizontalWrapMode { }
public enum VerticalWrapMode { }

// One console line per call (errors prefixed); every call also raises Application.logMessageReceived.
public static partial class Debug
{
    public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null", "");
    public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null", "");
    public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null", Environment.StackTrace);
    public static void LogException(Exception exception)
    {
        MethodBase at = new StackTrace(exception).GetFrame(0)?.GetMethod();
        string where = at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")";
        Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + where, exception.StackTrace ?? "");
    }

    static void Write(LogType type, string text, string stackTrace)
    {
        string prefix = type switch { LogType.Log => "", LogType.Warning => "[Warning] ", LogType.Exception => "[Exception] ", _ => "[Error] " };
        Console.WriteLine(prefix + text);
        Application.Raise(text, stackTrace, type);
    }
}

public static partial class Application
{
    static string persistent;

    // Unity's Assets folder; the program and the tests set it.
    public static string dataPath { get; set; }
    public static string persistentDataPath
    {
        get
        {
            if (persistent == null)
            {
                persistent = Path.Combine(Path.GetTempPath(), "unity-persistent").Replace('\\', '/');
                Directory.CreateDirectory(persistent);
            }
            return persistent;
        }
        set { persistent = value; Directory.CreateDirectory(value); }
    }
    public static int targetFrameRate { get; set; } = -1;

    public delegate void LogCallback(string condition, string stackTrace, LogType type);
    public static event LogCallback logMessageReceived;
    internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
}

public static partial class Screen
{
    public static int width { get; set; } = 1920;
    public static int height { get; set; } = 1080;
}

public static partial class Time
{
    public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
    public static int frameCount => EngineLoop.frameCount;
}

public sealed partial class Camera : Behaviour
{
    static Camera main_;
    // Made on first use as a scene object, like the one a Unity scene starts with.
    public static Camera main => main_ != null ? main_ : main_ = new GameObject("Main Camera").AddComponent<Camera>();
    // Nothing is rendered, so screen and world points are the same.
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

public sealed partial class ParticleSystem : Component { }

public sealed partial class AudioClip : Object
{
    internal AudioClip(string name) { this.name = name; }
}

public sealed partial class AudioSource : Behaviour
{
    // The audio device: what was played, in order, as (clip name, volume heard).
    public static readonly List<(string clip, float volume)> played = new();

    public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add((clip.name, volumeScale));
}
