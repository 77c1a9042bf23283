// Stand-in for the Unity engine, not the engine itself: math, time, input, physics queries, the
// camera, logging and saved settings, with only the members that the game's scripts, the example
// host and the tests call. There is no renderer: Gizmos and Debug.DrawRay draw nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public static Vector2 zero => default;
        public static Vector2 one => new(1, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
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
        /// <summary>
        /// Any index other than 0 or 1 gives z here, where Unity throws for an index outside 0 to
        /// 2.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
        public static float Magnitude(Vector3 v) => MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        public static float Distance(Vector3 a, Vector3 b) => Magnitude(a - b);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
        /// <summary>
        /// Prints x and y only, to at most one decimal, where Unity also prints z.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#})", x, y);
    }

    public struct Quaternion { public static Quaternion identity => default; }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public static Color white => new(1, 1, 1);
        public static Color red => new(1, 0, 0);
        public static Color green => new(0, 1, 0);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Log10(float f) => MathF.Log10(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>Scaled time since the start.</summary>
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Input
    {
        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition { get; set; }
    }

    /// <summary>An orthographic camera at one world unit a screen pixel.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first enabled camera on an active object, whatever its tag, where Unity takes
        /// one tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
        public Ray ScreenPointToRay(Vector3 position) => new(ScreenToWorldPoint(new Vector3(position.x, position.y)), new Vector3(0, 0, 1));
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// Only layers 0 to 5 have names here, so a layer named in a project gives an empty string,
        /// where Unity returns that name.
        /// </summary>
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one, offset;
    }
    public class BoxCollider2D : Collider2D { }

    public struct Ray2D
    {
        public Vector2 origin, direction;
        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    /// <summary>Rays of zero direction: the colliders that hold the point.</summary>
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity) =>
            RaycastAll(origin, direction, distance).FirstOrDefault();

        /// <summary>
        /// Direction and distance are ignored: every box whose size and offset hold the origin is a
        /// hit, where Unity casts along the direction.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity) =>
            Object.FindObjectsOfType<Collider2D>().Where(c =>
            {
                Vector3 center = c.transform.position + (Vector3)c.offset;
                return MathF.Abs(origin.x - center.x) <= c.size.x / 2 && MathF.Abs(origin.y - center.y) <= c.size.y / 2;
            }).Select(c => new RaycastHit2D { collider = c }).ToArray();
    }

    public class Collider : Behaviour
    {
        public Vector3 center, size = Vector3.one;
    }
    public class BoxCollider : Collider { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        /// <summary>The nearest box collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // A ray that starts inside a box hits it at distance zero here, where Unity skips
            // colliders that hold the ray's origin.
            hitInfo = default;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                Vector3 low = c.transform.position + c.center - c.size / 2, high = low + c.size;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (d == 0)
                    {
                        if (o < low[i] || o > high[i]) far = -1;
                        continue;
                    }
                    float a = (low[i] - o) / d, b = (high[i] - o) / d;
                    near = MathF.Max(near, MathF.Min(a, b));
                    far = MathF.Min(far, MathF.Max(a, b));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Kept in a plain file: $PLAYERPREFS, else playerprefs.txt in the user's settings folder.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "playerprefs.txt");
        static Dictionary<string, float> values;
        static Dictionary<string, float> Values => values ??= File.Exists(file)
            ? File.ReadLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new();

        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)));
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }

    public static class Application
    {
        /// <summary>
        /// False until a scene is loaded and again after Quit, where a running Unity player reads
        /// true throughout.
        /// </summary>
        public static bool isPlaying { get; internal set; }
        /// <summary>Disables every live component, as the objects go, and ends the game.</summary>
        public static void Quit()
        {
            // Nothing is written to PlayerPrefs here, where Unity saves them when the application
            // quits.
            Engine.Unload(true);
            isPlaying = false;
        }
    }
}
