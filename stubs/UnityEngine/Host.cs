// Stand-in for the Unity engine's player loop. The host (example/, tests) builds a scene with
// new GameObject(...), sets Input and Screen, and runs it one frame at a time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal float at;
            internal int after;
        }

        internal sealed class Repeat
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float next, rate;
        }

        const float Slack = 1e-4f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static int frame;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frame++;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started).ToList())
                if (behaviour.enabled && behaviour.gameObject.activeSelf)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }

            List<BoxCollider> boxes = Live<BoxCollider>().ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            // Any two overlapping boxes on active objects raise OnTriggerEnter on both sides once,
            // when they first touch. Unity's physics raises it only when a Rigidbody and an
            // isTrigger collider are involved.
            foreach ((BoxCollider a, BoxCollider b) in now.Except(touching))
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter", b));
                b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter", a));
            }
            touching = now;

            SendAll("Update");
            foreach (Routine routine in routines.ToList())
                if (frame > routine.after && Time.time + Slack >= routine.at && routine.owner.gameObject.activeSelf && routines.Remove(routine))
                    Step(routine);
            foreach (Repeat repeat in invokes.ToList())
                while (invokes.Contains(repeat) && repeat.owner.gameObject.activeSelf && Time.time + Slack >= repeat.next)
                {
                    repeat.next += repeat.rate;
                    Call(repeat.owner, repeat.method);
                }
            SendAll("LateUpdate");
            GUI.drawn.Clear();
            SendAll("OnGUI");

            foreach (Object obj in doomed)
            {
                obj.destroyed = true;
                if (obj is GameObject gone)
                {
                    gone.components.ForEach(c => c.destroyed = true);
                    scene.Remove(gone);
                }
                else if (obj is Component part)
                    part.gameObject.components.Remove(part);
            }
            doomed.Clear();
            routines.RemoveAll(r => r.owner.destroyed);
            invokes.RemoveAll(r => r.owner.destroyed);
            Input.mouseWasHeld = Input.mouseHeld;
        }

        // Empties the scene and resets time, input, PlayerPrefs and the GUI record.
        public static void Clear()
        {
            scene.Clear();
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            Time.time = Time.deltaTime = frame = 0;
            Input.touches.Clear();
            Input.keys.Clear();
            Input.mouseHeld = Input.mouseWasHeld = false;
            Input.mousePosition = Vector3.zero;
            PlayerPrefs.ints.Clear();
            GUI.drawn.Clear();
        }

        internal static IEnumerable<T> Live<T>() where T : Component =>
            scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).Where(c => c is not Behaviour b || b.enabled);

        internal static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
                return;
            routine.at = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            routine.after = frame;
            routines.Add(routine);
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().ToList())
                Send(behaviour, message);
        }

        // Only enabled behaviours on active objects get messages.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (behaviour.enabled && behaviour.gameObject.activeSelf)
                Call(behaviour, message, args);
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from a script leaves Frame and ends the run, whereas Unity logs it and
            // goes on with the frame.
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
