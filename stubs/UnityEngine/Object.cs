// Stand-in for the Unity engine: objects with Unity's null, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        static long nextId;
        internal readonly long id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// Equals compares references only, so a destroyed object's Equals(null) is false here. In
        /// Unity, Equals follows the same null rule as ==, which makes it true.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return id.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            return World.Instantiate(original, position, rotation);
        }
        public static void Destroy(Object obj) { World.Destroy(obj); }
        /// <summary>
        /// This marks any object to survive loads, whether it is a child or a root. Unity applies
        /// DontDestroyOnLoad only to root objects and their components, and for a child it only
        /// logs a warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.keep = true;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            World.Register(this);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }

        public T GetComponent<T>() {
            foreach (Component c in components) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type) {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            World.Awaken(this, c);
            return c;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public void SendMessageUpwards(string methodName) {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour m && !m.destroyed) World.Call(m, methodName);
        }

        /// <summary>
        /// This matches only an object's exact name. In Unity, a name containing '/' is followed as
        /// a path through the hierarchy, so a path given here finds nothing unless some object
        /// carries that whole string as its name.
        /// </summary>
        public static GameObject Find(string name) {
            foreach (GameObject go in World.objects) if (go.name == name) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that no object carries gives null here, whether or not the tag is defined. Unity
        /// throws for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            foreach (GameObject go in World.objects) if (go.tag == tag) return go;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return World.objects.FindAll(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children) {
                found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }

        public Renderer renderer { get { return go.renderer; } }
        public AudioSource audio { get { return go.audio; } }
        public Animation animation { get { return go.animation; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Camera camera { get { return go.camera; } }
        public Light light { get { return go.light; } }
        public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }

        // Engine components are copied field by field; scripts are rebuilt from their public fields.
        internal virtual Component CloneTo(GameObject target) {
            Component c = (Component)MemberwiseClone();
            c.go = target;
            c.OnCloned();
            return c;
        }
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { World.invokes.Add(new World.Pending(this, methodName, Time.time + time)); }
        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }

        internal override Component CloneTo(GameObject target) {
            MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
            c.go = target;
            c.enabled = enabled;
            return c;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component {
        Vector3 localPos, localScl = Vector3.one;
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent {
            get { return parentTransform; }
            set {
                // As in Unity, a transform cannot become its own parent or its child's child.
                for (Transform t = value; t != null; t = t.parentTransform) if (t == this) return;
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 position {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
        public Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 d = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
            return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
        }

        public Transform Find(string childName) {
            Transform t = this;
            foreach (string part in childName.Split('/')) {
                t = t.children.Find(c => c.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(xAngle, yAngle, zAngle, Space.Self); }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) {
            Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        internal void CopyLocal(Transform from) {
            localPos = from.localPos;
            localRot = from.localRot;
            localScl = from.localScl;
        }
        internal void SetParentLocal(Transform newParent) {
            parentTransform = newParent;
            newParent.children.Add(this);
        }
        internal void Detach() {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = null;
        }
    }
}
