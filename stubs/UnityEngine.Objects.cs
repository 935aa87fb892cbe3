// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only the members the game's scripts call, plus what the
// host needs to build a scene. Not Unity; Engine.cs runs the player loop that drives them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(b, null)) return a.destroyed;
            if (ReferenceEquals(a, null)) return b.destroyed;
            return false;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Unlike Unity, where Equals also treats a destroyed object as equal to null, this
        /// compares references only, so only == and != see destruction.
        /// </summary>
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object Clone() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// The game passes only Quaternion.identity, so the copy faces along world z.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, as the cast throws for anything else; Unity
            // also clones a component together with its object.
            GameObject copy = Engine.Copy((GameObject)original);
            copy.transform.position = position;
            // The rotation argument is ignored and the copy's angles are zeroed, while Unity
            // applies the rotation it is given.
            copy.transform.eulerAngles = Vector3.zero;
            Engine.Wake(copy);
            return copy;
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        /// <summary>
        /// A component passed here throws on the cast, while Unity keeps the component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static Object FindObjectOfType(System.Type type)
        {
            return Engine.Live().SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";

        /// <summary>
        /// A new object joins the current scene, as in Unity.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(go => go.name == name); }
        /// <summary>
        /// Any tag string works here and an unknown one gives null, unlike Unity, which throws for
        /// a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.Live().FirstOrDefault(go => go.tag == tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it sends no OnEnable or OnDisable, which Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.Cancel(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// Turns are about the vertical axis only (eulerAngles.y): the game sets no other angle.
    /// </summary>
    public sealed class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 angles;
        public Vector3 localPosition;

        /// <summary>
        /// Setting it keeps the local position and angles, as SetParent(parent, false) does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
                parentTransform = value;
                if (!ReferenceEquals(value, null)) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Turn(localPosition, parent.eulerAngles.y); }
            set { localPosition = parent == null ? value : Turn(value - parent.position, -parent.eulerAngles.y); }
        }

        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = Wrap(value); }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? angles : Wrap(parent.eulerAngles + angles); }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        public Vector3 forward { get { return Turn(Vector3.forward, eulerAngles.y); } }

        public void Translate(Vector3 translation) { position += Turn(translation, eulerAngles.y); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        /// <summary>
        /// Only direct children are searched, by exact name; Unity also follows a path with '/'.
        /// </summary>
        public Transform FindChild(string name) { return children.FirstOrDefault(child => child.name == name); }

        static Vector3 Wrap(Vector3 degrees)
        {
            return new Vector3((degrees.x % 360 + 360) % 360, (degrees.y % 360 + 360) % 360, (degrees.z % 360 + 360) % 360);
        }

        static Vector3 Turn(Vector3 v, float yaw)
        {
            double r = yaw * System.Math.PI / 180, c = System.Math.Cos(r), s = System.Math.Sin(r);
            return new Vector3((float)(v.x * c + v.z * s), v.y, (float)(v.z * c - v.x * s));
        }
    }
}
