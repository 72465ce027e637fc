// A plain stand-in for the Unity engine, not Unity itself: its value types, input, time, random,
// saved prefs and log, with only the members src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

/// <summary>
/// A rotation kept as Euler angles.
/// </summary>
public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion identity => default;
    public static Quaternion Euler(Vector3 euler) => new Quaternion(euler);
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color white => new Color(1, 1, 1);
    public static Color red => new Color(1, 0, 0);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 seconds a frame here, while Unity's deltaTime is the measured length of the
    /// last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

    public static Vector3 insideUnitSphere
    {
        get
        {
            Vector3 point;
            do
                point = new Vector3(Next(), Next(), Next());
            while (point.x * point.x + point.y * point.y + point.z * point.z > 1);
            return point;
        }
    }

    static float Next() => (float)(random.NextDouble() * 2 - 1);
}

/// <summary>
/// Only two keys exist here, unlike Unity's full KeyCode list.
/// </summary>
public enum KeyCode { Return, R }

/// <summary>
/// The host sets the held keys and axes.
/// </summary>
public static class Input
{
    public static HashSet<KeyCode> held = new HashSet<KeyCode>();
    public static Dictionary<string, float> axes = new Dictionary<string, float>();
    static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>(), wentDown = new HashSet<KeyCode>();

    internal static void NextFrame()
    {
        wentDown = new HashSet<KeyCode>(held.Except(heldBefore));
        heldBefore = new HashSet<KeyCode>(held);
    }

    public static bool GetKeyDown(KeyCode key) => wentDown.Contains(key);
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

/// <summary>
/// Kept in memory for the run.
/// </summary>
public static class PlayerPrefs
{
    internal static Dictionary<string, int> values = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => values[key] = value;
}

public static class Debug
{
    /// <summary>
    /// Writes to standard output here; Unity sends it to its Console window and log instead.
    /// </summary>
    public static void Log(object message) => Console.WriteLine(message);
}
