// A stand-in for the Unity engine: vectors, raycasts against box colliders, and the bodies physics would move. Not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static readonly Vector3 up = new Vector3(0, 1, 0), down = new Vector3(0, -1, 0);

    public float this[int i]
    {
        get { return i == 0 ? x : i == 1 ? y : z; }
    }
    public float magnitude
    {
        get { return (float)Math.Sqrt(Dot(this, this)); }
    }
    /// <summary>
    /// A zero vector gives NaN components here (1/0 times 0); Unity returns the zero vector.
    /// </summary>
    public Vector3 normalized
    {
        get { return (1 / magnitude) * this; }
    }

    public static float Dot(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }
    public static Vector3 Cross(Vector3 a, Vector3 b)
    {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
    // Turns v about the axis by the angle in degrees, clockwise seen from the axis' tip, as Unity turns it.
    internal static Vector3 Rotate(Vector3 v, Vector3 axis, float angle)
    {
        Vector3 k = axis.normalized;
        double r = angle * Math.PI / 180;
        float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
        return cos * v + sin * Cross(k, v) + Dot(k, v) * (1 - cos) * k;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }
    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }
    public static Vector3 operator *(float d, Vector3 a)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Transform transform;
    public float distance;
}

public static class Physics
{
    /// <summary>
    /// This stub tests only BoxColliders, as boxes aligned with the axes at the transform's
    /// position, and ignores rotation and scale, which Unity applies.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
        hit = new RaycastHit { distance = maxDistance };
        foreach (GameObject o in GameObject.scene)
        {
            BoxCollider box = o.GetComponent<BoxCollider>();
            if (box == null || !box.enabled || !o.activeInHierarchy)
            {
                continue;
            }
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float low = o.transform.position[i] - box.size[i] / 2 - ray.origin[i], high = low + box.size[i];
                float d = ray.direction[i];
                if (d != 0)
                {
                    enter = Math.Max(enter, Math.Min(low / d, high / d));
                    exit = Math.Min(exit, Math.Max(low / d, high / d));
                }
                else if (low > 0 || high < 0)
                {
                    enter = float.PositiveInfinity;
                }
            }
            if (enter > 0 && enter <= exit && enter <= hit.distance)
            {
                hit.distance = enter;
                hit.transform = o.transform;
            }
        }
        return hit.transform != null;
    }
}

public class Collider : Component
{
    public bool enabled = true;
}

public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);
}

public class Collision
{
    public GameObject gameObject;
}

/// <summary>
/// The flag is only stored, and no body is ever simulated, unlike Unity.
/// </summary>
public class Rigidbody : Component
{
    public bool isKinematic;
}
