// Stand-in for the Unity engine: scene objects and their components, only the members that the
// scripts in src/ call. Host.cs runs their frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Host.scene.FirstOrDefault(o => o.activeSelf && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Host.scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to the first yield now; Host resumes it.
        public void StartCoroutine(IEnumerator routine) => Host.Step(new Host.Routine { owner = this, steps = routine });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(r => r.owner == this && r.method == methodName);
    }

    // Local equals world: parents carry no offsets.
    public sealed class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Vector3 angles;

        public Vector3 position { get; set; }

        public Vector3 eulerAngles
        {
            get => new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
            set => angles = value;
        }

        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }

        /// <summary>
        /// Only adds this transform to the new parent's list: the old parent keeps it and no parent
        /// is recorded. Unity moves the child instead.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float flat = new Vector3(d.x, 0, d.z).magnitude;
            angles = new Vector3(-Mathf.Atan2Deg(d.y, flat), Mathf.Atan2Deg(d.x, d.z), 0);
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    }
}
