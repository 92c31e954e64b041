// Stand-in for Unity's player loop and scene loading. This class is the stand-in's own surface,
// used only by example/ and the tests (Unity has no such class): the scenes by build index, one
// frame at a time, and a fresh start of the whole app.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static int pendingScene = -1;
        static int pendingAdditive = -1;
        static List<GameObject> destroying = new List<GameObject>();
        static int building;
        static int frame;

        /// <summary>Told of each scene load, with its build index and name.</summary>
        public static Action<int, string> SceneLoaded;

        /// <summary>Registers a scene: layout creates its objects and wires their fields.</summary>
        public static void AddScene(int index, string name, Action layout)
        {
            scenes[index] = new KeyValuePair<string, Action>(name, layout);
        }

        /// <summary>
        /// A fresh start of the app: every static of the game and its stand-ins back to its first
        /// value (cleared, then its type's static initializer run again), so no scene, object or
        /// preference is left.
        /// </summary>
        public static void Reset()
        {
            foreach (var type in typeof(PlayerLoop).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<")))
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
                if (type.TypeInitializer == null)
                    continue;
                var initialize = new DynamicMethod("Initialize", null, Type.EmptyTypes, type.Module, true);
                var il = initialize.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                initialize.Invoke(null, null);
            }
        }

        /// <summary>Finds an object by name or path, inactive ones too.</summary>
        public static GameObject FindAny(string path)
        {
            return Find(path, false);
        }

        /// <summary>
        /// One frame: a pending additive load, a pending scene load, then Start, Update, due Invokes
        /// and coroutines, LateUpdate, OnGUI, the end of the frame and the objects destroyed in it,
        /// each pass in creation order.
        /// </summary>
        public static void Frame(float seconds = 1f / 30f)
        {
            if (pendingAdditive >= 0)
                LoadAdditive();
            if (pendingScene >= 0)
                Load();
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Pass("Start");
            Pass("Update");
            Resume(false);
            Pass("LateUpdate");
            Pass("OnGUI");
            Resume(true);
            if (destroying.Count > 0)
                Remove(Destroying);
            destroying.Clear();
            Input.keysDown.Clear();
            frame++;
        }

        static void Pass(string message)
        {
            bool start = message == "Start";
            for (int i = 0; i < behaviours.Count; i++)
            {
                var behaviour = behaviours[i];
                if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy || behaviour.started == start)
                    continue;
                behaviour.started = true;
                Send(behaviour, message, null);
            }
        }

        internal static void Request(int index)
        {
            if (!scenes.ContainsKey(index))
                throw new ArgumentException("no scene " + index);
            pendingScene = index;
        }

        internal static int IndexOf(string name)
        {
            return scenes.First(scene => scene.Value.Key == name).Key;
        }

        /// <summary>Destroys all but the kept objects, then lays out and wakes the pending scene.</summary>
        static void Load()
        {
            int index = pendingScene;
            pendingScene = -1;
            Remove(go => !go.transform.root.gameObject.kept);
            Application.loadedLevel = index;
            SceneLoaded?.Invoke(index, scenes[index].Key);
            Build(scenes[index].Value);
        }

        /// <summary>Destroys the objects that match, with their components and coroutines.</summary>
        static void Remove(Predicate<GameObject> match)
        {
            foreach (var go in objects.Where(go => match(go)))
            {
                go.destroyed = true;
                go.components.ForEach(component => component.destroyed = true);
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(behaviour => behaviour.destroyed);
            coroutines.RemoveAll(coroutine => coroutine.owner.destroyed);
        }

        /// <summary>Destroys the object, with all under it, at the end of the frame.</summary>
        internal static void Destroy(GameObject go)
        {
            destroying.Add(go);
        }

        static bool Destroying(GameObject go)
        {
            for (var transform = go.transform; transform != null; transform = transform.parent)
            {
                if (destroying.Contains(transform.gameObject))
                    return true;
            }
            return false;
        }

        internal static void RequestAdditive(string name)
        {
            pendingAdditive = IndexOf(name);
        }

        /// <summary>Lays out and wakes the pending additive scene, destroying nothing.</summary>
        static void LoadAdditive()
        {
            int index = pendingAdditive;
            pendingAdditive = -1;
            Build(scenes[index].Value);
        }

        /// <summary>Runs layout, then wakes what it made in creation order, once all of it exists.</summary>
        internal static void Build(Action layout)
        {
            int first = behaviours.Count;
            building++;
            try
            {
                layout();
            }
            finally
            {
                building--;
            }
            if (building > 0)
                return;
            for (int i = first; i < behaviours.Count; i++)
            {
                if (!behaviours[i].awoken && behaviours[i].gameObject.activeInHierarchy)
                    Wake(behaviours[i]);
            }
        }

        internal static void Added(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (building == 0 && behaviour.gameObject.activeInHierarchy)
                Wake(behaviour);
        }

        internal static void Activate(GameObject go, bool active)
        {
            if (building > 0)
                return;
            foreach (var component in go.components.ToArray())
            {
                if (!(component is MonoBehaviour behaviour))
                    continue;
                if (active)
                    Wake(behaviour);
                else if (behaviour.awoken && behaviour.enabled)
                    Send(behaviour, "OnDisable", null);
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject, active);
            }
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake", null);
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "OnEnable", null);
        }

        internal static GameObject Find(string path, bool activeOnly)
        {
            var names = path.Split('/');
            return objects.Find(go => (!activeOnly || go.activeInHierarchy) && Matches(go.transform, names, names.Length - 1));
        }

        static bool Matches(Transform transform, string[] names, int i)
        {
            return transform.gameObject.name == names[i] && (i == 0 || (transform.parent != null && Matches(transform.parent, names, i - 1)));
        }

        /// <summary>Calls the named method, public or not, with value when it takes one parameter.</summary>
        internal static bool Send(MonoBehaviour behaviour, string name, object value)
        {
            var method = Method(behaviour.GetType(), name);
            if (method == null)
                return false;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            return method;
        }

        internal static Coroutine Start(Coroutine coroutine)
        {
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (var coroutine in coroutines.Where(c => c.owner == owner && c.name == name))
                coroutine.stopped = true;
        }

        /// <summary>Runs the routine to its next yield and sets when it goes on.</summary>
        static void Step(Coroutine coroutine)
        {
            if (coroutine.stopped || !coroutine.routine.MoveNext() || coroutine.stopped)
            {
                coroutines.Remove(coroutine);
                return;
            }
            var current = coroutine.routine.Current;
            coroutine.resumeFrame = frame + 1;
            coroutine.resumeTime = current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
            coroutine.endOfFrame = current is WaitForEndOfFrame;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.stopped)
                    coroutines.Remove(coroutine);
                else if (coroutine.endOfFrame == endOfFrame && (endOfFrame || (frame >= coroutine.resumeFrame && Time.now + 1e-6 >= coroutine.resumeTime)))
                    Step(coroutine);
            }
        }
    }
}
