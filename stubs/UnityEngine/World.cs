// Stand-in for the Unity engine: the scene, messages by reflection, Instantiate, Destroy, scene loads and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    internal static class World {
        internal const float FrameTime = 0.02f;

        internal class Pending {
            internal MonoBehaviour owner; internal string method; internal float due;
            internal Pending(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static List<GameObject> built;
        internal static int prefabDepth, pendingLoad = -1;
        internal static double fixedTime;
        internal static bool quit;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Reset() {
            objects = new List<GameObject>();
            invokes = new List<Pending>();
            coroutines = new List<Coroutine>();
            toDestroy = new List<Object>();
            scenes = new List<KeyValuePair<string, Action>>();
            built = null;
            prefabDepth = 0;
            pendingLoad = -1;
            fixedTime = 0;
            quit = false;
        }

        internal static void Register(GameObject go) {
            if (prefabDepth > 0) { go.isPrefab = true; return; }
            objects.Add(go);
            if (built != null) built.Add(go);
        }

        internal static void Awaken(GameObject go, Component c) {
            if (go.isPrefab || built != null || !(c is MonoBehaviour m) || m.awoken) return;
            m.awoken = true;
            Call(m, "Awake");
        }

        // Messages are found at any access level, in the class or its bases; the most derived wins.
        static MethodInfo Find(Type type, string name, int args) {
            string key = type.FullName + "." + name + "/" + args;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args) { found = mi; break; }
            methods[key] = found;
            return found;
        }

        // An exception thrown inside a message is written to standard error and the loop goes on.
        internal static void Call(MonoBehaviour m, string name, params object[] args) {
            MethodInfo mi = Find(m.GetType(), name, args.Length);
            if (mi == null) return;
            try {
                mi.Invoke(m, args);
            } catch (TargetInvocationException e) {
                Console.Error.WriteLine(m.GetType().Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static List<MonoBehaviour> Behaviours() {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour m && !m.destroyed) list.Add(m);
            return list;
        }

        static void Broadcast(string message) {
            foreach (MonoBehaviour m in Behaviours())
                if (m.started && m.enabled && !m.destroyed) Call(m, message);
        }

        internal static IEnumerable<T> All<T>() where T : Component {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is T t && !c.destroyed) yield return t;
        }

        // Instantiate clones the object with all its children and components. Public fields that
        // point at the original or its parts are pointed at the clones; other references stay.
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            GameObject clone = CloneTree(source, null, map, made);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (GameObject go in made)
                foreach (Component c in go.components.ToArray()) Awaken(go, c);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made) {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            made.Add(go);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.CopyLocal(source.transform);
            if (parent != null) go.transform.SetParentLocal(parent);
            foreach (Component c in source.components) {
                if (c is Transform || c.destroyed) continue;
                Component copy = c.CloneTo(go);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
                if (!child.destroyed) CloneTree(child.gameObject, go.transform, map, made);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
            // Only public fields are pointed at the clones here. Unity also remaps private fields
            // marked SerializeField.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && Serialized(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static bool Serialized(Type t) {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static object Copy(object value, Dictionary<Object, Object> map) {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value == null) return null;
            if (value is Array a) {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType) {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Copy(item, map));
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object obj) {
            if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        /// <summary>
        /// Nothing destroyed here gets an OnDestroy message, unlike Unity, which sends OnDestroy to
        /// each script it destroys.
        /// </summary>
        static void DestroyNow(Object obj) {
            if (obj.destroyed) return;
            if (obj is GameObject go) {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.Detach();
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            } else if (obj is Transform) {
                DestroyNow(((Component)obj).gameObject);
            } else if (obj is Component c) {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        // Runs a coroutine to its next yield; false once it has finished.
        static bool Step(Coroutine co) {
            bool more;
            try {
                more = co.routine.MoveNext();
            } catch (Exception e) {
                Console.Error.WriteLine(co.owner.GetType().Name + " coroutine: " + e);
                return false;
            }
            if (!more) return false;
            // Any yielded value other than WaitForSeconds, including another Coroutine, resumes on
            // the next frame. In Unity a yielded Coroutine makes the caller wait until it
            // finishes.
            co.due = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : -1;
            co.frame = Time.frameCount;
            return true;
        }

        internal static void LoadScene(int index) {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            built = new List<GameObject>();
            scenes[index].Value();
            List<GameObject> made = built;
            built = null;
            foreach (GameObject go in made)
                foreach (Component c in go.components.ToArray()) Awaken(go, c);
        }

        // One frame: pending scene load, Start, fixed steps with physics, Update, animators,
        // invokes and coroutines, OnGUI, pending destroys, then the frame's input is cleared.
        internal static void Frame() {
            if (pendingLoad >= 0) {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadScene(index);
            }
            // Start is called for every awoken script even when it is disabled, unlike Unity,
            // which waits until the script is enabled.
            for (bool any = true; any;) {
                any = false;
                foreach (MonoBehaviour m in Behaviours())
                    if (m.awoken && !m.started) { any = true; m.started = true; Call(m, "Start"); }
            }
            Time.frameCount++;
            // Every frame lasts exactly FrameTime of game time, unlike Unity, where deltaTime
            // follows the real time the frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.timeScale > 0) {
                fixedTime += Time.deltaTime;
                while (fixedTime >= Time.fixedDeltaTime - 1e-5) {
                    fixedTime -= Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime);
                }
            }
            // No LateUpdate is ever sent in this stub. Unity sends it after Update each frame.
            Broadcast("Update");
            foreach (Animator a in All<Animator>()) a.Step(Time.deltaTime);
            foreach (Pending p in invokes.ToArray())
                if (p.due <= Time.time) {
                    invokes.Remove(p);
                    if (!p.owner.destroyed) Call(p.owner, p.method);
                }
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner.destroyed) coroutines.Remove(co);
                else if (co.due >= 0 ? co.due <= Time.time : co.frame < Time.frameCount)
                    if (!Step(co)) coroutines.Remove(co);
            GUI.BeginFrame();
            Broadcast("OnGUI");
            GUI.EndFrame();
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float due;
        internal int frame;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute {
        public AddComponentMenu(string menuName) { }
    }
}
