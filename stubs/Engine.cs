// Stand-in for the Unity engine's player loop: the scene's objects, the lifecycle calls (Awake, Start,
// FixedUpdate, Update, coroutines, InvokeRepeating), Destroy, Instantiate, plain 2D physics with triggers,
// the speaker and scene loading; and the calls a host program makes to drive it (frames, input, platform,
// PlayerPrefs file, output, scene builders). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invoke { public MonoBehaviour owner; public string method; public double next; public float rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator it; public double wakeAt; public long readyFrame; }

        /// <summary>Where Debug.Log, the speaker and the game services print.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Script exceptions caught and printed, as Unity's console shows them.</summary>
        public static int Errors;
        public static string SceneName { get; private set; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<AudioSource> started = new List<AudioSource>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static bool loading;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static string pendingScene, prefsPath = "PlayerPrefs.txt";
        static double fixedTime;
        static long frame;

        public static string PrefsPath
        {
            get => prefsPath;
            set { prefsPath = value; PlayerPrefs.Forget(); }
        }

        public static RuntimePlatform Platform { set => Application.platform = value; }

        /// <summary>Everything back to a fresh start: no objects, no scenes, time 0, Android, nothing signed in.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DoDestroy(go);
            routines.Clear(); invokes.Clear(); doomed.Clear(); started.Clear(); builders.Clear(); touching.Clear();
            pendingScene = SceneName = null;
            Time.now = fixedTime = frame = 0;
            Time.timeScale = 1;
            Errors = 0;
            Input.spaceDown = Input.spaceUp = false;
            Input.touch = null;
            Application.platform = RuntimePlatform.Android;
            PlayerPrefs.Forget();
            Advertisements.Advertisement.Reset();
            Social.Active = new SocialPlatforms.Local();
            GooglePlayGames.PlayGamesPlatform.instance = null;
        }

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Takes an object out of the scene: a prefab, whose scripts don't run and that Find doesn't see.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            go.inScene = false;
            return go;
        }

        /// <summary>Every object of the scene, active or not, parents before their children.</summary>
        public static List<GameObject> SceneObjects()
        {
            var all = new List<GameObject>();
            void Add(GameObject go) { all.Add(go); foreach (Transform t in go.transform.children) Add(t.gameObject); }
            foreach (GameObject go in roots) Add(go);
            return all;
        }

        public static void SpaceKey(bool down)
        {
            Input.spaceDown = down;
            Input.spaceUp = !down;
        }

        public static void Touch(TouchPhase phase) => Input.touch = phase;
        public static void Hold(Button button, bool held) => button.held = held;
        public static void NextAd(Advertisements.ShowResult result) => Advertisements.Advertisement.next = result;
        public static void Quit() => PlayerPrefs.Save();

        /// <summary>Unloads all but the kept objects, builds the scene and wakes its active objects.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Out.WriteLine("Scene '" + name + "' couldn't be loaded: no such scene.");
                return;
            }
            foreach (GameObject go in roots.ToArray())
                if (!go.kept) DoDestroy(go);
            touching.Clear();
            SceneName = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in roots.ToArray()) Awaken(go);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>One frame: Start, the fixed steps with physics, Update, the speaker, coroutines and invokes,
        /// then Destroy and scene loading; input pressed for this frame is released after it.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            frame++;
            Time.frameDelta = seconds;
            Time.now += seconds * Time.timeScale;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            // Fixed steps catch up with no cap on how many run in one frame, unlike Unity, which
            // limits the time one frame may add through Time.maximumDeltaTime.
            while (Time.timeScale > 0 && fixedTime + Time.fixedDeltaTime <= Time.now + 1e-9)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (MonoBehaviour b in Behaviours())
                    if (b.started && Runs(b)) Call(b, "FixedUpdate");
                Physics();
                Time.inFixedStep = false;
            }
            if (Time.timeScale == 0) fixedTime = Time.now;
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b)) Call(b, "Update");
            foreach (AudioSource s in started)
                if (!s.destroyed && s.isPlaying && !s.mute) Out.WriteLine("sound: " + s.clip.name);
            started.Clear();
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frame >= r.readyFrame && Time.now + 1e-9 >= r.wakeAt) Advance(r);
            }
            foreach (Invoke i in invokes.ToArray())
            {
                if (i.owner.destroyed) invokes.Remove(i);
                else for (; Time.now + 1e-9 >= i.next; i.next += i.rate) Call(i.owner, i.method);
            }
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.now + 1e-9) { doomed.Remove(d); DoDestroy(d.obj); }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            Input.spaceDown = Input.spaceUp = false;
            Input.touch = null;
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b) all.Add(b);
            return all;
        }

        /// <summary>Calls a script's method by name, private or public, inherited or overridden, as Unity does.
        /// An exception is printed, and the game goes on.</summary>
        static void Call(MonoBehaviour b, string name, Collider2D arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                Type[] parameters = arg == null ? Type.EmptyTypes : new[] { typeof(Collider2D) };
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
                methods[(type, name)] = m;
            }
            try { m?.Invoke(b, arg == null ? null : new object[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors++;
            Out.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Awaken(c);
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            c.OnEngineAwake();
            // Awake is the only message sent on waking here, while Unity also sends OnEnable to
            // enabled scripts.
            if (c is MonoBehaviour b) Call(b, "Awake");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it) => Advance(new Routine { owner = owner, it = it });

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.wakeAt = r.it.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
            r.readyFrame = frame + 1;
            if (!routines.Contains(r)) routines.Add(r);
        }

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj != null) doomed.Add((obj, Time.now + t));
        }

        /// <summary>
        /// Destroying sends no OnDisable or OnDestroy message to the scripts, unlike Unity, which
        /// sends both.
        /// </summary>
        static void DoDestroy(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            foreach (Transform child in go.transform.children.ToArray()) DoDestroy(child.gameObject);
            foreach (Component k in go.components) k.destroyed = true;
            if (go.transform.parent == null) roots.Remove(go);
            else go.transform.parent.children.Remove(go.transform);
        }

        /// <summary>Copies the object with its children and their components' fields; references into the original
        /// point into the copy. The copy is woken at once when active.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // Component fields are copied whole through Copy, including private and non-serialized
            // ones, and lists and other reference fields stay shared with the original, whereas
            // Unity copies only serialized fields and gives the copy its own lists.
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Clone(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is MonoBehaviour b) Remap(b, map);
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!loading) Awaken(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.angle = original.transform.angle;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component k = c.Copy();
                k.gameObject = copy;
                k.awoken = false;
                if (k is MonoBehaviour b) b.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = Clone(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        /// <summary>
        /// Only fields holding an Object or an Object[] are redirected into the copy, so a List of
        /// references still points into the original, while Unity also remaps references inside
        /// serialized lists.
        /// </summary>
        static void Remap(MonoBehaviour b, Dictionary<Object, Object> map)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = f.GetValue(b);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(b, mapped);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out Object m)) copy[i] = m;
                        f.SetValue(b, copy);
                    }
                }
        }

        /// <summary>One fixed step: gravity and velocity move the bodies, a body's solid collider stands on a solid
        /// collider below it, then triggers that overlap another collider tell both objects.</summary>
        static void Physics()
        {
            var colliders = new List<Collider2D>();
            var bodies = new Dictionary<Collider2D, Rigidbody2D>();
            List<GameObject> objects = SceneObjects();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                    {
                        if (!(c is Collider2D col) || !col.enabled) continue;
                        Rigidbody2D owner = Body(col);
                        if (owner != null && !owner.simulated) continue;
                        colliders.Add(col);
                        bodies[col] = owner;
                    }
            foreach (GameObject go in objects)
            {
                var body = go.GetComponent<Rigidbody2D>();
                if (body == null || !body.simulated || !go.activeInHierarchy) continue;
                var box = go.GetComponent<Collider2D>();
                float bottom = box?.Bottom ?? 0;
                Vector2 v = body.velocity;
                v.y -= 9.81f * body.gravityScale * Time.fixedDeltaTime;
                body.velocity = v;
                go.transform.position += new Vector3(v.x * Time.fixedDeltaTime, v.y * Time.fixedDeltaTime);
                // A body is only stopped when it lands on a solid collider below it while falling,
                // and nothing stops it from the side or from above, whereas Unity's physics
                // resolves contacts in every direction.
                if (box == null || box.isTrigger || !box.enabled || v.y > 0) continue;
                foreach (Collider2D o in colliders)
                    if (!o.isTrigger && bodies[o] != body && box.Left < o.Right && o.Left < box.Right && bottom >= o.Top - 1e-3f && box.Bottom < o.Top)
                    {
                        go.transform.position += new Vector3(0, o.Top - box.Bottom);
                        body.velocity = new Vector2(v.x, 0);
                    }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (bodies[a] != null || bodies[b] != null) && bodies[a] != bodies[b] && a.Overlaps(b))
                        now.Add(a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a));
                }
            foreach (var (a, b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Tell(a, b, message);
                Tell(b, a, message);
            }
            // A pair whose collider was disabled, deactivated or destroyed gets no OnTriggerExit2D
            // here, while Unity by default still sends the exit in that case.
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && bodies.ContainsKey(a) && bodies.ContainsKey(b))
                {
                    Tell(a, b, "OnTriggerExit2D");
                    Tell(b, a, "OnTriggerExit2D");
                }
            touching = now;
        }

        static Rigidbody2D Body(Collider2D c) => c.GetComponentInParent<Rigidbody2D>();

        /// <summary>
        /// Only scripts on the collider's own object hear the trigger message, while Unity also
        /// sends it to the object holding the attached Rigidbody2D.
        /// </summary>
        static void Tell(Collider2D to, Collider2D other, string message)
        {
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour b) Call(b, message, other);
        }
    }
}
