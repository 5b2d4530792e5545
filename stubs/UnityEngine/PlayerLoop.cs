// Stand-in for the Unity engine, which can't run here: the frame loop that the host calls once a frame,
// and the clock it keeps.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();

        /// <summary>
        /// Starts an empty scene, as loading a new one would.
        /// </summary>
        public static void Clear()
        {
            live.Clear();
            invokes.Clear();
            destroys.Clear();
            Physics2D.contacts.Clear();
            AudioSource.played.Clear();
            Input.Hold(new KeyCode[0]);
            Time.time = 0;
        }

        /// <summary>
        /// One frame with these keys held, in Unity's order: Start, FixedUpdate and one physics step,
        /// Update, then the Invokes and Destroys that are due.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] held)
        {
            Input.Hold(held);
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour s in Scripts())
            {
                if (!s.started)
                {
                    s.started = true;
                    s.Call("Start");
                }
            }
            Send("FixedUpdate");
            Physics2D.Step();
            Send("Update");
            foreach (var i in invokes.ToArray())
            {
                if (i.time <= Time.time)
                {
                    invokes.Remove(i);
                    if (live.Contains(i.script.gameObject))
                        i.script.Call(i.method);
                }
            }
            foreach (var d in destroys.ToArray())
            {
                if (d.time <= Time.time)
                {
                    destroys.Remove(d);
                    live.Remove(d.obj);
                }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour s in Scripts())
            {
                if (s.gameObject.activeSelf)
                    s.Call(message);
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            return new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>());
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Unity's physics step, over which a force acts.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;
    }
}
