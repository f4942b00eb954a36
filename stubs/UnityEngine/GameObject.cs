// Stand-in for the Unity engine's scene, objects, components and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The objects of the running scene, and the messages the host sends them.
    /// </summary>
    public static class Scene
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();

        public static void Clear()
        {
            Objects.Clear();
            Input.SetHeldKeys();
        }

        public static void Send(string methodName)
        {
            foreach (GameObject gameObject in Objects.ToArray())
            {
                gameObject.SendMessage(methodName);
            }
        }
    }

    /// <summary>
    /// An object of the scene: a name, a tag, a layer, one Transform and its components.
    /// </summary>
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Scene.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    /// <summary>
    /// Position and rotation; a child's position follows its parent's.
    /// </summary>
    public class Transform
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 up => rotation * Vector3.up;
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public static T[] FindObjectsOfType<T>() where T : Component => Scene.Objects.SelectMany(o => o.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// A script component.
    /// </summary>
    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// Marks a private field that the editor shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
