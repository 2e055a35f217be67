// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): objects, game objects,
// components and transforms, the frame loop driven by the host (Engine), message methods, Invoke,
// coroutines, deferred Destroy, Instantiate with serialized-field cloning, sphere trigger physics, and
// the data-only components the scripts touch (meshes, renderers, lights, audio, colliders, cameras).
// Nothing is drawn or heard; audio prints what it plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        static bool Dead(Object o)
        {
            return o is null || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !Dead(o);
        }

        // A destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return a is null || b is null ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return (other is null || other is Object) && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return id;
        }

        /// <summary>
        /// Only a GameObject can be cloned in this stub; Unity's Instantiate takes any Object,
        /// including a single component or an asset.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Clone(original);
        }

        // Destroyed at the end of the current frame (or of the next Step when called between frames).
        public static void Destroy(GameObject obj, float t = 0f)
        {
            // Only game objects can be destroyed in this stub; Unity's Destroy also takes a
            // component or an asset.
            Engine.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).go;
            go.Root().keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform tr;
        internal bool activeFlag = true;
        internal bool isPrefab;
        internal bool keepOnLoad;
        internal bool dying;

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, where assigning a tag that
        /// is not defined throws.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// No range check in this stub; Unity only allows layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            Engine.objects.Add(this);
            Engine.Attach(this, tr);
        }

        public Transform transform
        {
            get { return tr; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; !(t is null); t = t.parentT)
                {
                    if (!t.go.activeFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeFlag = value;
            Engine.ActiveChanged(this, was);
        }

        internal GameObject Root()
        {
            Transform t = tr;
            while (!(t.parentT is null))
            {
                t = t.parentT;
            }
            return t.go;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) is null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Engine.Attach(this, c);
            if (c is MonoBehaviour mb && !Engine.Loading && !isPrefab && activeInHierarchy)
            {
                Engine.Activate(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.tr; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        /// <summary>
        /// Only the getter is overridden, so setting a component's name writes the base backing
        /// field and leaves the game object's name unchanged; in Unity, setting a component's name
        /// renames its game object.
        /// </summary>
        public override string name
        {
            get { return go.name; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { Engine.SetEnabled(this, value); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnabled;
        internal int seq;
        internal Engine.Messages msgs;
        internal Action updateCall;

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        public bool IsInvoking(string methodName)
        {
            foreach (Engine.InvokeRec r in Engine.invokes)
            {
                if (!r.dead && ReferenceEquals(r.owner, this) && r.name == methodName)
                {
                    return true;
                }
            }
            return false;
        }

        // Runs to the first yield at once; then WaitForSeconds resumes after that much time, anything
        // else next frame.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even on an inactive or disabled behaviour here, where Unity
            // refuses to start it on an inactive game object and logs an error; a yielded
            // Coroutine is not waited for in this stub, while Unity resumes the outer routine only
            // when the inner one ends.
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only the constructor runs here; Unity also calls Awake and OnEnable on a
            // ScriptableObject when CreateInstance makes it.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal double wakeAt;
        internal int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public struct Touch
    {
        public int fingerId;
    }

    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static int frameCount { get { return Engine.frame; } }
        /// <summary>
        /// Fixed at one sixtieth of a second in this stub, matching the host's 60 steps per
        /// simulated second; Unity reports the measured time of the last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        /// <summary>
        /// Simulated time (frames divided by 60), not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.now; } }
    }

    // The host holds the pointer (mouse button 0); there are no touches.
    public static class Input
    {
        public static bool pointerHeld;

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Always 0 in this stub; Unity reports the touches currently on the screen.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        public static bool GetMouseButton(int button)
        {
            // Buttons other than 0 always read false here, while Unity reports the right and
            // middle buttons too.
            return button == 0 && pointerHeld;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields with a fixed phone-sized default in this stub; in Unity these are read-only
        /// and give the real screen or window size.
        /// </summary>
        public static int width = 1080, height = 2340;
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;
        // Euler angles last set, kept while the rotation they produced is unchanged.
        internal bool hasLocalHint, hasWorldHint;
        internal Vector3 localHint, worldHint;
        internal Quaternion localHintRot, worldHintRot;
        // Cached by the physics pass.
        internal int worldPass, bodyVersion = -1;
        internal float[] world;
        internal Quaternion worldRot;
        internal Vector3 worldScale;
        internal Rigidbody body;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT))
            {
                return;
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            Engine.structureVersion++;
            if (!(parentT is null))
            {
                parentT.children.Remove(this);
            }
            parentT = p;
            if (!(p is null))
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScl = p is null ? scale : Divide(scale, p.lossyScale);
            }
            Engine.ActiveChanged(go, was);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 position
        {
            get { return parentT is null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT is null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT is null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentT is null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
        }

        public Vector3 localEulerAngles
        {
            get { return hasLocalHint && Same(localHintRot, localRot) ? localHint : localRot.eulerAngles; }
            set
            {
                localRot = Quaternion.Euler(value);
                hasLocalHint = true;
                localHint = value;
                localHintRot = localRot;
            }
        }

        public Vector3 eulerAngles
        {
            get
            {
                if (parentT is null)
                {
                    return localEulerAngles;
                }
                Quaternion r = rotation;
                return hasWorldHint && Same(worldHintRot, r) ? worldHint : r.eulerAngles;
            }
            set
            {
                if (parentT is null)
                {
                    localEulerAngles = value;
                    return;
                }
                rotation = Quaternion.Euler(value);
                hasWorldHint = true;
                worldHint = value;
                worldHintRot = rotation;
            }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value, Vector3.up); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT is null ? local : parentT.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = parentT is null ? p : parentT.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRot) * (local - localPos), localScl);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        static bool Same(Quaternion a, Quaternion b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w;
        }

        internal void CopyLocal(Transform src)
        {
            localPos = src.localPos;
            localRot = src.localRot;
            localScl = src.localScl;
            hasLocalHint = src.hasLocalHint;
            localHint = src.localHint;
            localHintRot = src.localHintRot;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool allowHDR = true;
        public bool allowMSAA = true;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        // The first live enabled camera tagged MainCamera.
        public static Camera main
        {
            // Only the camera's own enabled flag is checked, so a camera on an inactive object can
            // still be returned; Unity's Camera.main only finds cameras that are both enabled and
            // active in the hierarchy.
            get { return Engine.cameras.Find(c => !c.destroyed && c.m_Enabled && c.go.tag == "MainCamera"); }
        }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// These arrays are shared by reference in this stub; Unity's mesh properties copy the
        /// arrays on both get and set, so editing a returned array changes nothing until it is
        /// assigned back.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }

        /// <summary>
        /// Does nothing in this stub; Unity recomputes the mesh's bounding volume from its
        /// vertices.
        /// </summary>
        public void RecalculateBounds()
        {
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            // Only the colour and name are copied here; Unity's copy constructor copies the shader
            // and every material property.
            color = source.color;
            name = source.name;
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;

        public Material material
        {
            // Returns the shared material in this stub, unlike Unity, where the first read of
            // material makes a copy owned by this renderer so that changes to it touch no other
            // renderer.
            get { return m_Material; }
            set { m_Material = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Empty in this stub; Unity removes all live particles.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // Prints a line instead of playing sound; the volume printed is the source volume
            // times volumeScale, rounded to three places.
            Console.Out.WriteLine("AudioSource PlayOneShot " + ClipName(clip) + " volume " + Num(volume * volumeScale) + " pitch " + Num(pitch));
        }

        public void Play()
        {
            Console.Out.WriteLine("AudioSource Play " + ClipName(clip) + " volume " + Num(volume) + " pitch " + Num(pitch));
        }

        public void Stop()
        {
            Console.Out.WriteLine("AudioSource Stop " + ClipName(clip));
        }

        public void Pause()
        {
            Console.Out.WriteLine("AudioSource Pause " + ClipName(clip));
        }

        static string ClipName(AudioClip c)
        {
            return c ? c.name : "none";
        }

        static string Num(float v)
        {
            return Math.Round(v, 3).ToString(CultureInfo.InvariantCulture);
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class SphereCollider : Collider
    {
        /// <summary>
        /// There is no center offset in this stub: the physics pass places the sphere at the
        /// object's origin, while Unity adds SphereCollider.center.
        /// </summary>
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
    }

    // The host's side: scene loading, prefabs and the frame loop; plus the engine's bookkeeping.
    public static class Engine
    {
        const double Eps = 1e-6;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<InvokeRec> invokes = new List<InvokeRec>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<DestroyRec> destroyQueue = new List<DestroyRec>();
        static int behaviourSeq;
        static bool anyDestroyed;
        internal static int frame;
        internal static double now;
        internal static int structureVersion;

        public static bool Loading { get; private set; }

        // Unloads the scene (all but DontDestroyOnLoad objects), builds the new one, then wakes it.
        public static void LoadScene(Action build)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.tr.parentT is null && !go.keepOnLoad)
                {
                    DestroyGameObject(go);
                }
            }
            Compact();
            Loading = true;
            try
            {
                build();
            }
            finally
            {
                Loading = false;
            }
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.destroyed && !b.awoken && !b.go.isPrefab && b.go.activeInHierarchy)
                {
                    Activate(b);
                }
            }
        }

        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            foreach (Transform child in go.tr.children)
            {
                MakePrefab(child.go);
            }
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds * 60);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            frame++;
            now = frame / 60.0;
            StartPhase();
            UpdatePhase();
            InvokePhase();
            CoroutinePhase();
            // Trigger messages come after Update, Invoke and coroutines in each step here; in
            // Unity the physics step that sends them runs before Update.
            PhysicsPhase();
            DestroyPhase();
            Compact();
        }

        // ---- registration and wake-up ----

        internal static void Attach(GameObject go, Component c)
        {
            structureVersion++;
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.seq = ++behaviourSeq;
                mb.msgs = MessagesOf(mb.GetType());
                behaviours.Add(mb);
            }
            else if (c is Collider col)
            {
                colliders.Add(col);
            }
            else if (c is Camera cam)
            {
                cameras.Add(cam);
            }
        }

        // Awake (once), then OnEnable if enabled and active.
        internal static void Activate(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                pendingStart.Add(b);
                Call(b, b.msgs.Awake, null);
            }
            if (b.m_Enabled && !b.onEnabled && b.go.activeInHierarchy)
            {
                b.onEnabled = true;
                Call(b, b.msgs.OnEnable, null);
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value)
            {
                return;
            }
            b.m_Enabled = value;
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed)
            {
                return;
            }
            if (value && !mb.onEnabled && mb.go.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, mb.msgs.OnEnable, null);
            }
            else if (!value && mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, mb.msgs.OnDisable, null);
            }
        }

        // After SetActive or a parent change: wakes or enables what became active, disables what
        // became inactive (and stops its coroutines).
        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.isPrefab || go.destroyed)
            {
                return;
            }
            bool nowActive = go.activeInHierarchy;
            if (was == nowActive)
            {
                return;
            }
            List<GameObject> list = new List<GameObject>();
            CollectActive(go, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed)
                    {
                        continue;
                    }
                    if (nowActive)
                    {
                        if (!g.activeInHierarchy)
                        {
                            break;
                        }
                        if (!mb.awoken)
                        {
                            if (!Loading)
                            {
                                Activate(mb);
                            }
                        }
                        else if (mb.m_Enabled && !mb.onEnabled)
                        {
                            mb.onEnabled = true;
                            Call(mb, mb.msgs.OnEnable, null);
                        }
                    }
                    else
                    {
                        StopCoroutines(mb);
                        if (mb.onEnabled)
                        {
                            mb.onEnabled = false;
                            Call(mb, mb.msgs.OnDisable, null);
                        }
                    }
                }
            }
        }

        // The object and its descendants whose own flags are set (those that change with it).
        static void CollectActive(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.tr.children)
            {
                if (child.go.activeFlag && !child.destroyed)
                {
                    CollectActive(child.go, list);
                }
            }
        }

        static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.tr.children)
            {
                CollectAll(child.go, list);
            }
        }

        // ---- messages ----

        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnTriggerEnter;
        }

        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static Messages MessagesOf(Type t)
        {
            if (!messageCache.TryGetValue(t, out Messages m))
            {
                m = new Messages
                {
                    Awake = FindMethod(t, "Awake", 0),
                    OnEnable = FindMethod(t, "OnEnable", 0),
                    Start = FindMethod(t, "Start", 0),
                    Update = FindMethod(t, "Update", 0),
                    OnDisable = FindMethod(t, "OnDisable", 0),
                    OnDestroy = FindMethod(t, "OnDestroy", 0),
                    OnTriggerEnter = FindMethod(t, "OnTriggerEnter", 1),
                };
                messageCache[t] = m;
            }
            return m;
        }

        // An instance method by name and parameter count, public or not, searched from the most
        // derived class up.
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methodCache.TryGetValue((type, name, argc), out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methodCache[(type, name, argc)] = found;
            return found;
        }

        // Calls a script method; an exception is logged and the frame goes on, as in the engine.
        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                LogException(e, m);
            }
        }

        static void LogException(Exception e, MethodInfo m)
        {
            string where = m == null ? "" : " (in " + m.DeclaringType.Name + "." + m.Name + ")";
            Console.Out.WriteLine(e.GetType().Name + ": " + e.Message + where);
            Console.Error.WriteLine(e);
        }

        // ---- Invoke ----

        internal sealed class InvokeRec
        {
            public MonoBehaviour owner;
            public string name;
            public MethodInfo method;
            public double due;
            public int frame;
            public bool dead;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay)
        {
            MethodInfo m = FindMethod(owner.GetType(), name, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeRec { owner = owner, name = name, method = m, due = now + delay, frame = frame });
        }

        // The due ones (not asked for this frame) by time, those due at once in the order asked.
        static void InvokePhase()
        {
            foreach (InvokeRec r in invokes.Where(r => r.frame < frame && r.due <= now + Eps).OrderBy(r => r.due).ToList())
            {
                r.dead = true;
                Call(r.owner, r.method, null);
            }
            invokes.RemoveAll(r => r.dead);
        }

        // ---- coroutines ----

        internal static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                }
            }
            catch (Exception e)
            {
                LogException(e, null);
                co.done = true;
            }
            co.frame = frame;
            co.wakeAt = !co.done && co.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner))
                {
                    co.done = true;
                }
            }
        }

        static void CoroutinePhase()
        {
            if (coroutines.Count == 0)
            {
                return;
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && !co.owner.destroyed && co.frame < frame && co.wakeAt <= now + Eps)
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        // ---- frame phases ----

        static void StartPhase()
        {
            if (pendingStart.Count == 0)
            {
                return;
            }
            List<MonoBehaviour> list = pendingStart;
            pendingStart = new List<MonoBehaviour>();
            list.Sort((a, b) => a.seq.CompareTo(b.seq));
            List<MonoBehaviour> keep = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in list)
            {
                if (b.destroyed || b.started)
                {
                    continue;
                }
                if (!b.m_Enabled || b.go.dying || b.go.isPrefab || !b.go.activeInHierarchy)
                {
                    keep.Add(b);
                    continue;
                }
                b.started = true;
                Call(b, b.msgs.Start, null);
            }
            pendingStart.AddRange(keep);
        }

        static void UpdatePhase()
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                MethodInfo m = b.msgs.Update;
                if (m == null || b.destroyed || !b.started || !b.m_Enabled || b.go.dying || !b.go.activeInHierarchy)
                {
                    continue;
                }
                b.updateCall ??= (Action)Delegate.CreateDelegate(typeof(Action), b, m);
                try
                {
                    b.updateCall();
                }
                catch (Exception e)
                {
                    LogException(e, m);
                }
            }
        }

        // ---- physics: sphere triggers ----

        struct Shape
        {
            public Collider col;
            public Rigidbody body;
            public bool sphere, moving;
            public float x, y, z, radius, reach;
            // Box: half extents along its world axes u, v, w.
            public float hx, hy, hz, ux, uy, uz, vx, vy, vz, wx, wy, wz;
        }

        static Shape[] shapes = new Shape[64];
        static float[] sortKeys = new float[64];
        static int[] sortOrder = new int[64];
        static HashSet<long> overlaps = new HashSet<long>(), overlapsNext = new HashSet<long>();
        static readonly List<(int, int)> entered = new List<(int, int)>();
        static int physicsPass;

        // Sphere colliders with a rigidbody (on them or above) against every other collider (sphere or
        // box), pairs found by sweeping along x; OnTriggerEnter goes both ways when a pair starts to
        // overlap.
        static void PhysicsPhase()
        {
            // Only spheres with a rigidbody count as moving, so a box with a rigidbody against a
            // static collider sends nothing; every overlap is treated as a trigger, since
            // colliders here have no isTrigger flag, whereas Unity needs one of the two colliders
            // to be a trigger and also reports moving boxes.
            physicsPass++;
            int count = 0;
            bool anyMoving = false;
            foreach (Collider c in colliders)
            {
                if (c is SphereCollider && !c.destroyed && c.enabled && !c.go.isPrefab && !(BodyOf(c.go.tr) is null) && c.go.activeInHierarchy)
                {
                    anyMoving = true;
                    break;
                }
            }
            if (!anyMoving)
            {
                overlaps.Clear();
                return;
            }
            foreach (Collider c in colliders)
            {
                if (c.destroyed || !c.enabled || c.go.isPrefab || !c.go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = c.go.tr;
                World(t);
                float[] m = t.world;
                // The collider's centre is the object's origin.
                Shape s = new Shape { col = c, body = BodyOf(t), x = m[3], y = m[7], z = m[11] };
                if (c is SphereCollider sc)
                {
                    s.sphere = true;
                    s.moving = !(s.body is null);
                    s.radius = sc.radius * Math.Max(Math.Abs(t.worldScale.x), Math.Max(Math.Abs(t.worldScale.y), Math.Abs(t.worldScale.z)));
                    s.reach = s.radius;
                }
                else
                {
                    Vector3 size = ((BoxCollider)c).size, ls = t.worldScale;
                    s.hx = Math.Abs(size.x * ls.x) * 0.5f;
                    s.hy = Math.Abs(size.y * ls.y) * 0.5f;
                    s.hz = Math.Abs(size.z * ls.z) * 0.5f;
                    s.reach = (float)Math.Sqrt(s.hx * s.hx + s.hy * s.hy + s.hz * s.hz);
                    Rotation(t.worldRot, out s.ux, out s.vx, out s.wx, out s.uy, out s.vy, out s.wy, out s.uz, out s.vz, out s.wz);
                }
                if (count == shapes.Length)
                {
                    Array.Resize(ref shapes, count * 2);
                    Array.Resize(ref sortKeys, count * 2);
                    Array.Resize(ref sortOrder, count * 2);
                }
                sortKeys[count] = s.x - s.reach;
                sortOrder[count] = count;
                shapes[count++] = s;
            }
            overlapsNext.Clear();
            entered.Clear();
            Array.Sort(sortKeys, sortOrder, 0, count);
            for (int ii = 0; ii < count; ii++)
            {
                int i = sortOrder[ii];
                ref Shape a = ref shapes[i];
                float maxX = a.x + a.reach;
                for (int jj = ii + 1; jj < count && sortKeys[jj] <= maxX; jj++)
                {
                    int j = sortOrder[jj];
                    ref Shape b = ref shapes[j];
                    if ((!a.moving && !b.moving) || ReferenceEquals(a.body, b.body))
                    {
                        continue;
                    }
                    // The moving sphere takes the sphere's part; of two, the earlier collider.
                    bool aFirst = a.moving && (!b.moving || i < j);
                    int si = aFirst ? i : j, oi = aFirst ? j : i;
                    if (!Overlaps(ref shapes[si], ref shapes[oi]))
                    {
                        continue;
                    }
                    int id1 = shapes[si].col.id, id2 = shapes[oi].col.id;
                    long key = id1 < id2 ? ((long)id1 << 32) | (uint)id2 : ((long)id2 << 32) | (uint)id1;
                    overlapsNext.Add(key);
                    if (!overlaps.Contains(key))
                    {
                        entered.Add((si, oi));
                    }
                }
            }
            HashSet<long> swap = overlaps;
            overlaps = overlapsNext;
            overlapsNext = swap;
            // Sent in collider order (the sphere's, then the other's), whatever the sweep order.
            entered.Sort();
            (Collider, Collider)[] pairs = new (Collider, Collider)[entered.Count];
            for (int k = 0; k < pairs.Length; k++)
            {
                pairs[k] = (shapes[entered[k].Item1].col, shapes[entered[k].Item2].col);
            }
            Array.Clear(shapes, 0, count);
            foreach ((Collider sphere, Collider other) in pairs)
            {
                SendTrigger(sphere.go, other);
                SendTrigger(other.go, sphere);
            }
        }

        // Sphere a against sphere or box b.
        static bool Overlaps(ref Shape a, ref Shape b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            float reach = a.radius + b.reach;
            if (dx * dx + dy * dy + dz * dz >= reach * reach)
            {
                return false;
            }
            if (b.sphere)
            {
                return true;
            }
            float px = dx * b.ux + dy * b.uy + dz * b.uz;
            float py = dx * b.vx + dy * b.vy + dz * b.vz;
            float pz = dx * b.wx + dy * b.wy + dz * b.wz;
            float ex = Math.Max(Math.Abs(px) - b.hx, 0f), ey = Math.Max(Math.Abs(py) - b.hy, 0f), ez = Math.Max(Math.Abs(pz) - b.hz, 0f);
            return ex * ex + ey * ey + ez * ez < a.radius * a.radius;
        }

        // The local-to-world matrix (3x4, row major), rotation and lossy scale, once per physics pass.
        static void World(Transform t)
        {
            if (t.worldPass == physicsPass)
            {
                return;
            }
            t.worldPass = physicsPass;
            Quaternion q = t.localRot;
            Vector3 sc = t.localScl, pos = t.localPos;
            Rotation(q, out float r00, out float r01, out float r02, out float r10, out float r11, out float r12, out float r20, out float r21, out float r22);
            Span<float> l = stackalloc float[] { r00 * sc.x, r01 * sc.y, r02 * sc.z, pos.x, r10 * sc.x, r11 * sc.y, r12 * sc.z, pos.y, r20 * sc.x, r21 * sc.y, r22 * sc.z, pos.z };
            float[] w = t.world ?? (t.world = new float[12]);
            Transform p = t.parentT;
            if (p is null)
            {
                l.CopyTo(w);
                t.worldRot = q;
                t.worldScale = sc;
                return;
            }
            World(p);
            float[] m = p.world;
            for (int row = 0; row < 12; row += 4)
            {
                float a = m[row], b = m[row + 1], c = m[row + 2];
                w[row] = a * l[0] + b * l[4] + c * l[8];
                w[row + 1] = a * l[1] + b * l[5] + c * l[9];
                w[row + 2] = a * l[2] + b * l[6] + c * l[10];
                w[row + 3] = a * l[3] + b * l[7] + c * l[11] + m[row + 3];
            }
            t.worldRot = p.worldRot * q;
            t.worldScale = new Vector3(p.worldScale.x * sc.x, p.worldScale.y * sc.y, p.worldScale.z * sc.z);
        }

        // Rotation matrix of a quaternion (normalised); its columns are the rotated x, y, z axes.
        static void Rotation(Quaternion q, out float m00, out float m01, out float m02, out float m10, out float m11, out float m12,
            out float m20, out float m21, out float m22)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            float s = n > 0f ? 2f / n : 0f;
            float xx = q.x * q.x * s, yy = q.y * q.y * s, zz = q.z * q.z * s;
            float xy = q.x * q.y * s, xz = q.x * q.z * s, yz = q.y * q.z * s;
            float wx = q.w * q.x * s, wy = q.w * q.y * s, wz = q.w * q.z * s;
            m00 = 1f - yy - zz;
            m01 = xy - wz;
            m02 = xz + wy;
            m10 = xy + wz;
            m11 = 1f - xx - zz;
            m12 = yz - wx;
            m20 = xz - wy;
            m21 = yz + wx;
            m22 = 1f - xx - yy;
        }

        // The rigidbody on the object or its nearest ancestor, cached until the hierarchy or the
        // components change.
        static Rigidbody BodyOf(Transform t)
        {
            if (t.bodyVersion == structureVersion)
            {
                return t.body;
            }
            Rigidbody found = null;
            foreach (Component c in t.go.components)
            {
                if (c is Rigidbody rb && !rb.destroyed)
                {
                    found = rb;
                    break;
                }
            }
            if (found is null && !(t.parentT is null))
            {
                found = BodyOf(t.parentT);
            }
            t.body = found;
            t.bodyVersion = structureVersion;
            return found;
        }

        static void SendTrigger(GameObject go, Collider other)
        {
            if (go.destroyed)
            {
                return;
            }
            // The message goes only to behaviours on the collider's own object; Unity also sends
            // it to the object of the attached Rigidbody when that is a parent.
            object[] args = { other };
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Call(mb, mb.msgs.OnTriggerEnter, args);
                }
            }
        }

        // ---- Destroy ----

        sealed class DestroyRec
        {
            public GameObject obj;
            public double due;
        }

        internal static void QueueDestroy(GameObject obj, float t)
        {
            if (!obj)
            {
                return;
            }
            if (t <= 0f)
            {
                List<GameObject> list = new List<GameObject>();
                CollectAll(obj, list);
                foreach (GameObject g in list)
                {
                    g.dying = true;
                }
            }
            destroyQueue.Add(new DestroyRec { obj = obj, due = now + Math.Max(t, 0f) });
        }

        static void DestroyPhase()
        {
            while (true)
            {
                List<DestroyRec> due = destroyQueue.FindAll(r => r.due <= now + Eps);
                if (due.Count == 0)
                {
                    return;
                }
                destroyQueue.RemoveAll(r => r.due <= now + Eps);
                foreach (DestroyRec r in due)
                {
                    DestroyGameObject(r.obj);
                }
            }
        }

        // Disables, then destroys, the object and its whole hierarchy at once.
        static void DestroyGameObject(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            List<GameObject> list = new List<GameObject>();
            CollectAll(root, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.onEnabled)
                    {
                        mb.onEnabled = false;
                        StopCoroutines(mb);
                        Call(mb, mb.msgs.OnDisable, null);
                    }
                }
            }
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    {
                        Call(mb, mb.msgs.OnDestroy, null);
                    }
                }
            }
            foreach (GameObject g in list)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
            Transform p = root.tr.parentT;
            if (!(p is null))
            {
                p.children.Remove(root.tr);
            }
            anyDestroyed = true;
            structureVersion++;
        }

        static void Compact()
        {
            if (!anyDestroyed)
            {
                return;
            }
            anyDestroyed = false;
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            cameras.RemoveAll(c => c.destroyed);
            pendingStart.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(r => r.dead || r.owner.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            destroyQueue.RemoveAll(r => r.obj.destroyed);
        }

        // ---- Instantiate ----

        internal static GameObject Clone(GameObject src)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject root = CloneObject(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            root.tr.localPos = src.tr.position;
            root.tr.localRot = src.tr.rotation;
            root.tr.localScl = src.tr.localScl;
            if (!(src.tr.parentT is null))
            {
                root.tr.hasLocalHint = false;
            }
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
            }
            if (!Loading)
            {
                List<GameObject> list = new List<GameObject>();
                CollectActive(root, list);
                foreach (GameObject g in list)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !mb.awoken && g.activeInHierarchy)
                        {
                            Activate(mb);
                        }
                    }
                }
            }
            return root;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject g = new GameObject(src.name);
            g.tag = src.tag;
            g.layer = src.layer;
            g.activeFlag = src.activeFlag;
            g.tr.CopyLocal(src.tr);
            map[src] = g;
            map[src.tr] = g.tr;
            if (!(parent is null))
            {
                g.tr.parentT = parent;
                parent.children.Add(g.tr);
                structureVersion++;
            }
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(g, n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.tr.children)
            {
                CloneObject(child.go, g.tr, map, pairs);
            }
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> allFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> copyable = new Dictionary<Type, bool>();

        // Public or [SerializeField] instance fields through the class hierarchy (or all instance
        // fields for a [Serializable] class), without [NonSerialized] ones, of a type that is copied.
        static FieldInfo[] FieldsOf(Type type, bool all)
        {
            Dictionary<Type, FieldInfo[]> cache = all ? allFields : serializedFields;
            if (cache.TryGetValue(type, out FieldInfo[] result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!all && f.IsInitOnly) || !IsCopyable(f.FieldType))
                    {
                        continue;
                    }
                    if (all || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        list.Add(f);
                    }
                }
            }
            result = list.ToArray();
            cache[type] = result;
            return result;
        }

        static bool IsCopyable(Type t)
        {
            if (copyable.TryGetValue(t, out bool ok))
            {
                return ok;
            }
            if (typeof(Object).IsAssignableFrom(t) || t.IsValueType || t == typeof(string))
            {
                ok = true;
            }
            else if (t.IsArray)
            {
                ok = t.GetArrayRank() == 1 && IsCopyable(t.GetElementType());
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                ok = IsCopyable(t.GetGenericArguments()[0]);
            }
            else
            {
                // [Serializable] classes of the game or the stand-ins (not the runtime's own).
                ok = t.IsClass && !t.IsAbstract && t.Assembly != typeof(object).Assembly
                    && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
            }
            copyable[t] = ok;
            return ok;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(from.GetType(), false))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        // Objects of the clone map to their copies, other objects stay shared; arrays, lists and
        // [Serializable] classes are copied deeply.
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object uo)
            {
                return map.TryGetValue(uo, out Object mapped) ? mapped : uo;
            }
            Type t = v.GetType();
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                }
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list)
                {
                    copy.Add(CopyValue(e, map));
                }
                return copy;
            }
            object obj = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in FieldsOf(t, true))
            {
                f.SetValue(obj, CopyValue(f.GetValue(v), map));
            }
            return obj;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using System.Collections.Generic;

    public struct Scene
    {
        // All live non-prefab root objects, kept-on-load ones included, in creation order.
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                // In Unity, objects kept by DontDestroyOnLoad move to a separate scene and are not
                // among the active scene's roots; here they are returned with the rest.
                if (!go.destroyed && !go.isPrefab && go.transform.parent is null)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
