// A plain stand-in for Unity, so that src/KnifeLightMgr.cs builds and runs: only the members that it
// and example/ call, with no rendering and no scenes. The main camera sits at the origin looking along
// +z, a pixel to a world unit; a collider is a box that rays enter through its face toward -z; a Slider
// or Toggle calls its listeners only when its value changes; PlayerPrefs keeps its ints in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour { }

    public class GameObject
    {
        public Transform transform = new();
        public bool activeSelf = true;
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Transform { public Vector3 position; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 back => new(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new();
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors[name];
    }

    public class TrailRenderer
    {
        public float time;
        public Material sharedMaterial = new();
        public GameObject gameObject = new();
    }

    public class Camera
    {
        public static Camera main = new();
        public Ray ScreenPointToRay(Vector3 p) => new() { origin = new(p.x, p.y, 0), direction = new(0, 0, 1) };
    }

    public static class Input { public static Vector3 mousePosition; }

    public struct Ray { public Vector3 origin, direction; }

    public struct RaycastHit { public BoxCollider collider; public Vector3 point; }

    public class BoxCollider { public Vector3 center, size; }

    public static class Physics
    {
        public static List<BoxCollider> colliders = new();

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (var c in colliders)
            {
                float t = (c.center.z - c.size.z / 2 - ray.origin.z) / ray.direction.z;
                var p = ray.origin + ray.direction * t;
                if (t >= 0 && t < best && Math.Abs(p.x - c.center.x) <= c.size.x / 2 && Math.Abs(p.y - c.center.y) <= c.size.y / 2)
                {
                    best = t;
                    hit = new() { collider = c, point = p };
                }
            }
            return hit.collider != null;
        }
    }

    public static class PlayerPrefs
    {
        const string Saved = "PlayerPrefs.txt";

        /// <summary>
        /// Every call reads the whole file again and SetInt rewrites it at once, unlike Unity,
        /// which keeps PlayerPrefs in platform storage and writes them to disk on Save or on quit.
        /// </summary>
        static Dictionary<string, int> Load() => File.Exists(Saved)
            ? File.ReadAllLines(Saved).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

        public static int GetInt(string key, int defaultValue) => Load().GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(Saved, prefs.Select(p => p.Key + " " + p.Value));
        }
    }

    public class UnityEvent<T>
    {
        Action<T> calls;
        public void AddListener(Action<T> call) => calls += call;
        public void Invoke(T value) => calls?.Invoke(value);
    }

    public class UnityEvent
    {
        Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Slider
    {
        float v;
        public UnityEvent<float> onValueChanged = new();
        /// <summary>
        /// This stub stores any float as given, while Unity's Slider clamps the value to its
        /// minValue and maxValue (0 to 1 by default) and rounds it when wholeNumbers is set.
        /// </summary>
        public float value { get => v; set { if (v != value) { v = value; onValueChanged.Invoke(v); } } }
    }

    public class Toggle
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new();
        public bool isOn { get => on; set { if (on != value) { on = value; onValueChanged.Invoke(on); } } }
    }

    public class Text { public string text; }

    public class Image { public Color color; }

    public class Button { public UnityEvent onClick = new(); }
}
