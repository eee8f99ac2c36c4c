// The stand-in's own part, not Unity's API: what the engine does around the scripts. It keeps the scene,
// plays frames (Awake, Start, FixedUpdate, Update, coroutines, destroys, level loads), gives touches and
// axes, delivers collisions, triggers and pointer events, and hands a loaded level's name to the scene
// builder that the program hosting the scripts sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

namespace UnityEngine
{
    public enum Contact
    {
        Enter,
        Stay,
        Exit,
    }

    public static class Host
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static string PendingLevel;
        internal static bool Loading;

        // Builds the objects of the level that is loading, by its name.
        public static Action<string> SceneBuilder;

        // The phone's hardware: whether it has a camera for the flashlight.
        public static bool PhoneHasCamera = true;
        public static string PhoneFlashMode { get { return AndroidJavaClass.PhoneCamera.flashMode; } }

        public static void Reset()
        {
            ClearScene();
            PendingDestroy.Clear();
            PendingLevel = null;
            SceneBuilder = null;
            PlayerPrefs.DeleteAll();
            Time.deltaTime = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Touches.Clear();
            Input.Axes.Clear();
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Application.loadedLevelName = "";
            Application.platform = RuntimePlatform.Android;
            Application.dataPath = Path.Combine(Path.GetTempPath(), "IxlaVio", "Assets");
            Application.ClearLogListeners();
            Random.Source = new System.Random(1);
            NavMesh.Triangulation = new NavMeshTriangulation();
            UnityPurchasing.Pays = false;
            PhoneHasCamera = true;
            AndroidJavaClass.PhoneCamera = new AndroidJavaObject.Camera();
        }

        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
        public static void SetDataPath(string path) { Application.dataPath = path; }
        public static void SetNavMesh(Vector3[] vertices, int[] indices) { NavMesh.Triangulation = new NavMeshTriangulation { vertices = vertices, indices = indices }; }

        // A prefab is an asset, outside the scene: it is not updated or found, only copied by Instantiate.
        public static GameObject MakePrefab(GameObject g)
        {
            Scene.Remove(g);
            foreach (Transform child in g.transform.children)
            {
                MakePrefab(child.gameObject);
            }
            return g;
        }

        // The touches that the screen reports from now on, until they are set again.
        public static void SetTouches(params Touch[] touches)
        {
            Input.Touches.Clear();
            Input.Touches.AddRange(touches);
        }

        public static void SetAxis(string axisName, float value) { Input.Axes[axisName] = value; }

        // Loads a level now, as the engine does at the end of a frame: the old scene's objects go.
        public static void LoadLevel(string name)
        {
            ClearScene();
            Application.loadedLevelName = name;
            Loading = true;
            try
            {
                if (SceneBuilder != null)
                {
                    SceneBuilder(name);
                }
            }
            finally
            {
                Loading = false;
            }
            foreach (GameObject g in Scene.ToList())
            {
                g.AwakeAll();
            }
        }

        // Plays one frame of deltaTime seconds (scaled by Time.timeScale).
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = Scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(Runs).Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once a frame here, with the same deltaTime as Update. Unity
            // runs it zero or more times a frame on its own fixed step.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in behaviours.Where(b => b.started))
                {
                    if (Runs(b))
                    {
                        Call(b, message);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours.Where(Runs))
            {
                b.coroutines.RemoveAll(c => !c.Step());
            }
            foreach (Object o in PendingDestroy.ToList())
            {
                var g = o as GameObject;
                if (g != null)
                {
                    Remove(g);
                }
                else if (o is Component)
                {
                    ((Component)o).gameObject.components.Remove((Component)o);
                    o.destroyed = true;
                }
            }
            PendingDestroy.Clear();
            if (PendingLevel != null)
            {
                string level = PendingLevel;
                PendingLevel = null;
                LoadLevel(level);
            }
        }

        // Physics: both bodies get OnCollisionEnter/Stay/Exit with the other one.
        public static void Collide(GameObject a, GameObject b, Contact phase)
        {
            Send(a, "OnCollision" + phase, new Collision(b));
            Send(b, "OnCollision" + phase, new Collision(a));
        }

        // Physics: both colliders get OnTriggerEnter/Stay/Exit with the other's collider.
        public static void Trigger(GameObject a, GameObject b, Contact phase)
        {
            Send(a, "OnTrigger" + phase, ColliderOf(b));
            Send(b, "OnTrigger" + phase, ColliderOf(a));
        }

        // The EventSystem: a press, drag or release on a UI object at a screen point.
        public static void PointerDown(GameObject target, Vector2 position) { Pointer<IPointerDownHandler>(target, position, (h, e) => h.OnPointerDown(e)); }
        public static void Drag(GameObject target, Vector2 position) { Pointer<IDragHandler>(target, position, (h, e) => h.OnDrag(e)); }
        public static void PointerUp(GameObject target, Vector2 position) { Pointer<IPointerUpHandler>(target, position, (h, e) => h.OnPointerUp(e)); }

        /// <summary>
        /// Only the target's own handlers get the event here, with no raycast. Unity's EventSystem
        /// hands it to the nearest object up the parents that handles it.
        /// </summary>
        static void Pointer<T>(GameObject target, Vector2 position, Action<T, PointerEventData> handle)
        {
            foreach (T h in target.GetComponents<T>())
            {
                handle(h, new PointerEventData { position = position });
            }
        }

        /// <summary>
        /// A body without a Collider is given one here so the message has its argument. Unity sends
        /// trigger messages only between objects that already have colliders.
        /// </summary>
        static Collider ColliderOf(GameObject g) { return g.GetComponent<Collider>() ?? g.AddComponent<Collider>(); }

        static bool Runs(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        static void Send(GameObject g, string message, object argument)
        {
            if (g.activeInHierarchy)
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(b, message, argument);
                }
            }
        }

        internal static void Awake(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        // Removes every object of the scene, each root with its children.
        static void ClearScene()
        {
            foreach (GameObject g in Scene.Where(g => g.transform.parent == null).ToList())
            {
                Remove(g);
            }
        }

        static void Remove(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed))
            {
                Call(b, "OnDestroy");
            }
            foreach (Component c in g.components)
            {
                c.destroyed = true;
            }
            if (g.transform.parent != null && !g.transform.parent.gameObject.destroyed)
            {
                g.transform.parent.children.Remove(g.transform);
            }
            g.destroyed = true;
            Scene.Remove(g);
        }

        static void Call(MonoBehaviour b, string message, params object[] arguments)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                try
                {
                    method.Invoke(b, method.GetParameters().Length == 0 ? null : arguments);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }
}
