// Stands in for the Unity engine's GameObject: only the members this project calls.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Does the engine's part too: the new component is woken (Awake) and then started (Start).
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Call(component, "Awake");
            Call(component, "Start");
            return component;
        }

        static void Call(Component component, string message)
        {
            var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, null);
        }

        /// <summary>
        /// This object first, then its children, depth first; null when none has one.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T)
                    return (T)component;
            }
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
