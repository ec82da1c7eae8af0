// Stand-in for the Unity engine, which is not here: only the members the scripts and the start call,
// so the scripts build and run on .NET. The host (the start, or a test) plays the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // The live components, as the engine keeps them.
        private static readonly List<MonoBehaviour> _Live = new List<MonoBehaviour>();

        public static Object[] FindObjectsOfType(Type type)
        {
            return _Live.FindAll(type.IsInstanceOfType).ToArray();
        }

        /// <summary>
        /// Removes all the components of a GameObject, the only kind the scripts destroy.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            _Live.RemoveAll(component => component.gameObject == obj);
        }

        /// <summary>
        /// There are no scenes to load here, so everything already stays.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal static void Register(MonoBehaviour component)
        {
            _Live.Add(component);
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Adds the component and calls its Awake at once, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            Register(component);
            Call(component, "Awake");
            return component;
        }

        /// <summary>
        /// Calls the named method, public or not, on each live component of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour component in FindObjectsOfType(typeof(MonoBehaviour)))
            {
                if (component.gameObject == this)
                {
                    Call(component, methodName);
                }
            }
        }

        private static void Call(object target, string methodName)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads the text file at path, given without extension, under the Resources folder beside
        /// the program; null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0]));
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;
    }

    public static class GUI
    {
        /// <summary>
        /// Where the host pressed the pointer this frame; null in a frame without a press.
        /// </summary>
        public static (float x, float y)? pointerPress;

        public static bool Button(Rect position, string text)
        {
            return pointerPress.HasValue
                && pointerPress.Value.x >= position.x && pointerPress.Value.x < position.x + position.width
                && pointerPress.Value.y >= position.y && pointerPress.Value.y < position.y + position.height;
        }
    }
}
