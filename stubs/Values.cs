// Stand-in for Unity's value types, maths, random numbers and inspector attributes (not Unity).
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => default;

    public float magnitude => Mathf.Sqrt(x * x + y * y);

    public Vector2 normalized => magnitude > 0 ? this / magnitude : zero;

    public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        Vector2 toTarget = target - current;
        return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget.normalized * maxDistanceDelta;
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public override string ToString() => $"({x:0.00}, {y:0.00})";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public struct Color
{
    public float r, g, b, a;

    public static Color red => new Color { r = 1, a = 1 };
}

public static class Mathf
{
    public const float Infinity = float.PositiveInfinity;

    public static float Pow(float f, float p) => MathF.Pow(f, p);

    public static float Sqrt(float f) => MathF.Sqrt(f);

    public static float Max(float a, float b) => MathF.Max(a, b);
}

public static class Random
{
    // A fixed seed, so that a run plays the same each time
    private static System.Random _random = new System.Random(0);

    public static void InitState(int seed)
    {
        _random = new System.Random(seed);
    }

    public static float Range(float minInclusive, float maxInclusive)
    {
        return minInclusive + (float)_random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static Vector3 insideUnitSphere
    {
        get
        {
            Vector3 point;
            do
            {
                point = new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1));
            }
            while (point.x * point.x + point.y * point.y + point.z * point.z > 1);
            return point;
        }
    }
}

// Draws nothing: there is no rendering here
public static class Gizmos
{
    public static Color color { get; set; }

    public static void DrawWireSphere(Vector3 center, float radius)
    { }
}

public class PropertyAttribute : Attribute
{ }

public class RangeAttribute : PropertyAttribute
{
    public readonly float min, max;

    public RangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}

public class HeaderAttribute : PropertyAttribute
{
    public HeaderAttribute(string header)
    { }
}

public class SerializeField : Attribute
{ }
