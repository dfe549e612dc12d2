// A plain stand-in for the Unity engine, written for this project: the scene's objects, their
// components and the frame loop, only as far as the scripts in src/ and the example use them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>The enabled components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .Where(c => !(c is Behaviour behaviour && !behaviour.enabled)).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>A new object with copies of the original's children and components.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            return Copy(original, original.name + "(Clone)");
        }

        static GameObject Copy(GameObject original, string name)
        {
            GameObject copy = new GameObject(name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, child.gameObject.name).transform.parent = copy.transform;
            }
            return copy;
        }

        /// <summary>As in the engine, refused in edit mode, where DestroyImmediate is to be used.</summary>
        public static void Destroy(Object obj)
        {
            if (!Application.isPlaying)
            {
                Debug.LogError("Destroy is refused in edit mode; DestroyImmediate removes the object there.");
                return;
            }
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                GameObject.all.Remove(gameObject);
                gameObject.transform.parent = null;
                foreach (Transform child in gameObject.transform.children.ToList())
                {
                    DestroyImmediate(child.gameObject);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>The first active object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>A direct child of that name, active or not, or null.</summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// The engine's part that the host program drives: a frame calls Awake once on each component
    /// that has not had it, then Start once, then Update on every enabled behaviour of an active
    /// object, found by name as the engine does. A queued touch lasts one frame.
    /// </summary>
    public static class Engine
    {
        public static void Clear()
        {
            GameObject.all.Clear();
            Input.touches.Clear();
            Time.timeScale = 1;
            Application.isPlaying = true;
        }

        public static void Tap(float x, float y)
        {
            Input.touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
        }

        public static void Frame(float step)
        {
            Time.step = step;
            List<Component> live = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (Component component in live.Where(c => !c.awoken))
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            foreach (Component component in live.Where(c => !c.started))
            {
                component.started = true;
                Call(component, "Start");
            }
            foreach (Component component in live)
            {
                if (component is Behaviour behaviour && behaviour.enabled && component.gameObject.activeInHierarchy)
                {
                    Call(component, "Update");
                }
            }
            Input.touches.Clear();
        }

        static void Call(Component component, string method)
        {
            // As in the engine, a script's exception is logged and the frame goes on.
            try
            {
                component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
