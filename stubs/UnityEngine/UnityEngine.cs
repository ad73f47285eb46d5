// A plain stand-in for the Unity engine, the host of the scripts in src/: only the members that
// src/, the example and the tests call. Nothing renders, and the host (the example or a test)
// delivers Awake and Update through GameObject.SendMessage and sets Time.deltaTime.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                    copy.Attach((Component)component.MemberwiseClone());
            }
            copy.transform.parent = parent;
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default;
        }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Calls the method of that name, public or private, on each component that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                component.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Transform parent { get; set; }
    }

    public class RectTransform : Transform { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// Stands in for the speaker: writes a line naming the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("playing " + clip.name);
    }

    public record struct Vector2Int(int x, int y)
    {
        public static Vector2Int operator +(Vector2Int a, Vector2Int b) => new Vector2Int(a.x + b.x, a.y + b.y);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color yellow => new Color(1f, 1f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => System.Math.Clamp(value, min, max);
    }

    public static class Time
    {
        /// <summary>
        /// The seconds the current frame covers, set by the host before it delivers Update.
        /// </summary>
        public static float deltaTime;
    }

    public static class Random
    {
        /// <summary>
        /// A random int from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color;
    }
}
