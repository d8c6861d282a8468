// Stand-in for Unity's frame loop, time, input and scenes (Unity is not available here): the host calls Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static HashSet<GameObject> doomed = new HashSet<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // one frame of dt seconds with these keys held
        public static void Step(float dt, params string[] keys)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Input.held = new HashSet<string>(keys);
            // Awake and Start both run at the start of the first step that finds the behaviour
            // active and enabled. In Unity, Awake runs when the object is loaded or instantiated.
            var fresh = Behaviours().Where(b => !b.started).ToList();
            fresh.ForEach(b => { b.started = true; b.Send("Awake"); });
            fresh.ForEach(b => b.Send("Start"));
            // FixedUpdate runs once per step with the same deltaTime as Update, whereas Unity runs
            // it on its own fixed timestep, zero or more times per frame.
            Send("FixedUpdate");
            Triggers();
            Send("Update");
            foreach (var r in routines.Where(r => r.due < Time.time).ToList())
            {
                routines.Remove(r);
                // A routine stops only when its object leaves GameObject.all; Unity also stops
                // coroutines when the object is deactivated.
                if (GameObject.all.Contains(r.owner.gameObject))
                {
                    Resume(r.owner, r.routine);
                }
            }
            Send("LateUpdate");
            Input.before = Input.held;
            foreach (var gone in doomed)
            {
                foreach (var part in gone.transform.GetComponentsInChildren<Transform>(true))
                {
                    GameObject.all.Remove(part.gameObject);
                }
                gone.transform.parent = null;
            }
            doomed.Clear();
            if (SceneManager.next != null)
            {
                GameObject.all.Clear();
                routines.Clear();
                touching.Clear();
                SceneManager.active = SceneManager.next;
                SceneManager.next = null;
                SceneManager.scenes[SceneManager.active]();
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(owner.GetType().Name + ": " + e.Message);
            }
        }

        static List<MonoBehaviour> Behaviours() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Send(string message)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                behaviour.Send(message);
            }
        }

        static void Triggers()
        {
            var colliders = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Touch("OnTriggerEnter", a, b);
            }
            foreach (var (a, b) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                Touch("OnTriggerExit", a, b);
            }
            touching = now;
        }

        // the message goes to the behaviours of both objects
        static void Touch(string message, Collider a, Collider b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled))
                {
                    behaviour.Send(message, other);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode
    {
        Return
    }

    public static class Input
    {
        public static HashSet<string> held = new HashSet<string>();
        public static HashSet<string> before = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);

        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());

        /// <summary>
        /// Axes jump straight to -1, 0 or 1, without the smoothing Unity's input manager applies to
        /// keys.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? Axis("d", "right") - Axis("a", "left") : Axis("w", "up") - Axis("s", "down");

        static float Axis(string key, string arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float Range(float min, float max) => min + generator.Next(1000001) / 1000000f * (max - min);

        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Mathf
    {
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // the host registers each scene's builder under its name
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string next;
        internal static string active;

        public static void LoadScene(string sceneName) => next = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
