// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform): a plain
// stand-in, only what the game's scripts use. Parent transforms are not composed here: local values
// equal world values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Object overloads == so that a destroyed object compares equal to null. This stub has
    /// no such operator, so a destroyed object stays non-null, and a null test does not show that
    /// it was destroyed.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj != null && !obj.destroyed)
            {
                // Unity delays destruction until the end of the current frame. Here the object is
                // taken out at once, inside the calling Update.
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Unity can also clone a lone component. This stub casts the original to GameObject,
            // so any other Object throws an InvalidCastException.
            GameObject copy = EngineHost.Clone((GameObject)(Object)original, null);
            copy.name = original.name + "(Clone)";
            if (copy.activeInHierarchy && !EngineHost.building)
            {
                EngineHost.Activate(copy);
            }
            return (T)(Object)copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.Objects)
            {
                if (go.activeInHierarchy)
                {
                    Component found = go.GetComponent(typeof(T));
                    if (found != null)
                    {
                        return (T)(Object)found;
                    }
                }
            }
            return null;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.Register(this);
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (EngineHost.building)
            {
                return;
            }
            if (!was && activeInHierarchy)
            {
                EngineHost.Activate(this);
            }
            else if (was && !value)
            {
                EngineHost.Deactivate(this);
            }
        }

        public bool CompareTag(string tag)
        {
            // Unity logs an error for a tag that is not defined in its tag list. This stub just
            // compares the strings.
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy && !EngineHost.building)
            {
                EngineHost.Wake(behaviour);
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineHost.Register(behaviour);
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object, with the argument.</summary>
        public void SendMessage(string methodName, object value)
        {
            // With Unity's default options, SendMessage logs an error when no script has the
            // method. This stub then does nothing.
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroyed)
                {
                    EngineHost.Call(behaviour, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.Objects)
            {
                // Unity also accepts a path with slashes to reach a child. This stub only compares
                // the whole name.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.Objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (activeInHierarchy)
            {
                EngineHost.Deactivate(this);
            }
            if (transform.parent != null)
            {
                transform.parent.children.Remove(transform);
            }
            EngineHost.Unregister(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        internal override void DestroyNow()
        {
            if (this is MonoBehaviour behaviour)
            {
                EngineHost.Disable(behaviour);
            }
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }
}
