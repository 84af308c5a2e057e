// Stand-in for the Unity engine: the frame loop, input, time and the other static members that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Runs the scene's frames in Unity's order; the host registers how each scene is built.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new();
        public static readonly List<GameObject> objects = new();
        public static readonly HashSet<KeyCode> keys = new();
        internal static readonly List<GameObject> doomed = new();
        internal static string pending;
        public static string scene;
        public static bool quit;

        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Frame(float length)
        {
            Time.frame = length;
            if (pending != null)
            {
                objects.ForEach(g => g.destroyed = true);
                objects.Clear();
                scene = pending;
                pending = null;
                scenes[scene]();
            }
            // Awake and Start run on the first frame that finds an active component. A component
            // added mid-frame therefore waits for the next Frame, whereas Unity calls Awake as the
            // component is added.
            foreach (var b in Live<MonoBehaviour>().Where(b => b.phase == 0)) { b.phase = 1; b.Send("Awake"); }
            foreach (var b in Live<MonoBehaviour>().Where(b => b.phase == 1)) { b.phase = 2; b.Send("Start"); }
            var colliders = Live<Collider>().Where(c => c.enabled).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i].transform, colliders[j].transform))
                    {
                        // OnCollisionEnter reaches both objects on every frame their boxes
                        // overlap, unlike Unity, which sends it once when contact begins.
                        Hit(colliders[i].gameObject, colliders[j].gameObject);
                        Hit(colliders[j].gameObject, colliders[i].gameObject);
                    }
            foreach (var b in Live<MonoBehaviour>()) b.Send("Update");
            foreach (var g in doomed)
            {
                g.transform.parent = null;
                Kill(g);
            }
            doomed.Clear();
            keys.Clear();
        }

        internal static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            g.transform.children.ForEach(c => Kill(c.gameObject));
        }

        static bool Overlap(Transform a, Transform b) =>
            Near(a.position.x, b.position.x, a.localScale.x + b.localScale.x) &&
            Near(a.position.y, b.position.y, a.localScale.y + b.localScale.y) &&
            Near(a.position.z, b.position.z, a.localScale.z + b.localScale.z);

        static bool Near(float p, float q, float size) => Math.Abs(p - q) * 2 < size;

        static void Hit(GameObject g, GameObject other)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) b.Send("OnCollisionEnter", new Collision { gameObject = other });
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public static class Random
    {
        static readonly System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        internal static float frame;
        public static float timeScale = 1;
        public static float deltaTime => frame * timeScale;
    }

    public enum KeyCode { W, A, S, D }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}
