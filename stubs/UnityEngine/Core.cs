// Stand-in for Unity's object model (not the real engine): Object, GameObject, components, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool destroyQueued;
        string objectName = "";

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        internal virtual bool IsDead => destroyed;

        internal static bool IsNull(Object o) => (object)o == null || o.IsDead;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public static Object Instantiate(Object original) => Host.InstantiatePrefab(original, null);

        /// <summary>
        /// Rotation is ignored in this stub, while Unity applies it to the new copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.InstantiatePrefab(original, position);

        // Really carried out at the end of the frame (object and all children); null or dead objects are ignored.
        public static void Destroy(Object obj)
        {
            // Destroying a Transform is silently ignored here, whereas Unity refuses it and logs
            // an error.
            if (IsNull(obj) || obj.destroyQueued || obj is Transform)
            {
                return;
            }
            obj.destroyQueued = true;
            Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        readonly RectTransform rectTransform;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, while in Unity a new GameObject gets a
            // plain Transform.
            rectTransform = new RectTransform();
            rectTransform.go = this;
            components.Add(rectTransform);
            Host.allObjects.Add(this);
            Host.roots.Add(rectTransform);
        }

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform => rectTransform;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && ((object)rectTransform.parentTransform == null || rectTransform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            if (value)
            {
                Host.AwakeActivated(this);
            }
            else
            {
                Host.StopInactiveCoroutines();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = rectTransform; (object)t != null; t = t.parentTransform)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.go = this;
            Host.InitSerializedStrings(component);
            components.Add(component);
            Host.Register(component);
            return component;
        }

        // First live, active-in-hierarchy object with that tag, in creation order.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            foreach (GameObject go in Host.allObjects)
            {
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        internal override bool IsDead => destroyed || (object)go == null || go.destroyed;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public override string name
        {
            get => go.name;
            set => go.name = value;
        }

        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && !IsDead && go.activeInHierarchy;
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal int startFrame;
        internal bool stopped;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool buildPending;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);

        // Starts a (usually private) instance method by name, so StopCoroutine(methodName) can stop it.
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Host.FindMethod(GetType(), methodName, Type.EmptyTypes);
            if (method == null)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Host.StartCoroutine(this, (IEnumerator)Host.Call(method, this), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Host.coroutines)
            {
                if (c.owner == this && c.methodName == methodName)
                {
                    c.stopped = true;
                }
            }
        }

    }

    // No rotation: world position = parent.TransformPoint(localPosition).
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get => (object)parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Vector3 lossyScale
        {
            get
            {
                if ((object)parentTransform == null)
                {
                    return localScale;
                }
                Vector3 p = parentTransform.lossyScale, s = localScale;
                return new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
            }
        }

        public Transform parent => parentTransform;

        internal Transform root => (object)parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if ((object)parentTransform == null)
            {
                Host.roots.Remove(this);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if ((object)parent == null)
            {
                Host.roots.Add(this);
            }
            else
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            if (gameObject.activeInHierarchy)
            {
                Host.AwakeActivated(gameObject);
            }
            else
            {
                Host.StopInactiveCoroutines();
            }
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = (object)parentTransform == null ? Host.roots : parentTransform.children;
            siblings.Remove(this);
            siblings.Add(this);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, d = p - position;
            return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
        }
    }

    public class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        /// <summary>
        /// In this stub anchoredPosition just mirrors localPosition, while in Unity it is measured
        /// from the anchors.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D => localPosition;

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        /// <summary>
        /// Pivot stays at the centre and has no setter here, unlike Unity's settable pivot.
        /// </summary>
        public Vector2 pivot { get; } = new Vector2(0.5f, 0.5f);
        public Rect rect => new Rect(sizeDelta.x, sizeDelta.y);
    }
}
