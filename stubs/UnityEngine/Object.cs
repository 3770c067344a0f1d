// Stand-in for the Unity engine (not to be had here): objects, components and transforms, with
// no renderer and no sound device.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;
        public override string ToString() => name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast means only a GameObject can be cloned here; Unity's Instantiate also
            // accepts a component or another asset.
            GameObject clone = ((GameObject)original).Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return clone;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        internal bool prefab;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(transform = new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject g = (GameObject)MemberwiseClone();
            Engine.objects.Add(g);
            g.prefab = false;
            g.components = components.Select(c => c.Clone(g)).ToList();
            g.transform = g.GetComponent<Transform>();
            g.transform.parent = parent;
            foreach (Transform child in transform.children)
                child.gameObject.Clone(g.transform);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Renderer renderer => gameObject.GetComponent<Renderer>();
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public override string ToString() => gameObject.name;

        internal virtual Component Clone(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    /// <summary>Position under the parent (the parent's rotation is ignored) and an own rotation.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public void Translate(Vector3 v) => position += rotation * v;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
        public void RotateAround(Vector3 axis, float radians) => rotation = Quaternion.AngleAxis(radians * Mathf.Rad2Deg, axis) * rotation;

        /// <summary>A clone stands where the original stands, with no parent and no children yet.</summary>
        internal override Component Clone(GameObject owner)
        {
            Transform t = (Transform)base.Clone(owner);
            t.localPosition = position;
            t.parentTransform = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour b = (MonoBehaviour)base.Clone(owner);
            b.awoken = b.started = false;
            return b;
        }

        public void StartCoroutine(string methodName)
        {
            // StartCoroutine returns nothing here instead of a Coroutine, and it runs the
            // routine's first step at once.
            var routine = new Engine.Routine { owner = this, name = methodName, steps = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null) };
            Engine.routines.Add(routine);
            Engine.Step(routine);
        }

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A box centred at its object's position.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// Size is kept on the Collider base class, whereas in Unity only BoxCollider has a size.
        /// </summary>
        public Vector3 size = Vector3.one;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        internal float fall;
    }

    public class Camera : Component
    {
        public static Camera main => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class Texture : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        internal Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public Vector4 GetVector(string property) => vectors.GetValueOrDefault(property);
        public void SetVector(string property, Vector4 value) => vectors[property] = value;
        public override string ToString() => $"{name} (texture {mainTexture}, offset {mainTextureOffset}{string.Concat(vectors.Select(v => $", {v.Key} {v.Value}"))})";
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class GUITexture : Component
    {
        public Rect pixelInset;
    }

    /// <summary>Plays nothing: starting a clip that is not muted prints its name.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying && !mute)
                Debug.Log("♪ " + clip.name);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
                Debug.Log("♪ " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("♪ " + clip.name);
    }
}
