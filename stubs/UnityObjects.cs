// Stand-in for the Unity engine's object model: Object, GameObject, components and the transform
// hierarchy, with the state the game's scripts set and read. No rendering, audio or physics runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies the object that holds original, with its components and children, into the scene.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Engine.Copy(source, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                // Takes the object out of the hierarchy at once, whereas Unity's Destroy waits
                // until the end of the current frame.
                g.transform.parent?.children.Remove(g.transform);
                Engine.RemoveRoot(g);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool root;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.AddRoot(this);
        }

        /// <summary>False under an inactive parent, and for an object outside the loaded scene.</summary>
        public bool activeInHierarchy => activeSelf && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : root);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => Engine.Tree(this).SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>
        /// Matches the whole name only; Unity's GameObject.Find also reads a name containing '/' as
        /// a path through parents.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that no object carries gives null here, and so does an undefined tag, which Unity
        /// rejects with an exception.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, as Unity does when a script's
        /// enabled property changes.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent { get => _parent; set => SetParent(value, true); }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (_parent != null) _parent.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            _parent = value;
            if (value != null) value.children.Add(this);
            else Engine.AddRoot(gameObject);
            if (worldPositionStays) { position = p; rotation = r; }
            Engine.Wake(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Parents' localScale is ignored here, while Unity's world position also scales by
            // each parent's scale.
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, centerOfMass;
    }

    public class Collider : Behaviour
    {
        /// <summary>The Rigidbody on this collider's object or the nearest one above it.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
        readonly List<int[]> submeshes = new List<int[]>();
        public Vector3[] vertices { get => (Vector3[])_vertices.Clone(); set => _vertices = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])_normals.Clone(); set => _normals = (Vector3[])value.Clone(); }
        public int vertexCount => _vertices.Length;
        public int subMeshCount => submeshes.Count;
        public int[] GetTriangles(int submesh) => (int[])submeshes[submesh].Clone();

        public void SetTriangles(int[] triangles, int submesh)
        {
            while (submeshes.Count <= submesh) submeshes.Add(new int[0]);
            submeshes[submesh] = (int[])triangles.Clone();
        }
    }

    public class Light : Behaviour
    {
        public float range = 10, intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5, startSize = 1, playbackSpeed = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    /// <summary>Keeps the name of the clip it plays; there are no clips to animate.</summary>
    public class Animation : Behaviour
    {
        public string playing;
        public void CrossFade(string animation) => playing = animation;
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop(string name) { if (playing == name) playing = null; }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps whether it plays and its pitch; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit { }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process; Unity saves PlayerPrefs to disk between
        /// runs.
        /// </summary>
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static IEnumerable<KeyValuePair<string, object>> All => values;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Both only print a line, and the program keeps running after Quit, unlike a Unity player,
        /// which closes.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public class HideInInspector : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
