// Stand-in for the Unity engine: only the members that ScaleSavantGame and its start use, and the
// host's part (Start, a game clock, Invoke). No rendering; AudioSource prints the clip it plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The live objects of the loaded scene.
        internal static readonly List<Object> scene = new List<Object>();

        public static T[] FindObjectsOfType<T>() where T : Object => scene.OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            scene.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((Host.time + time, this, methodName));
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        // The sound device: the clip is shown on the terminal instead of heard.
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Plays " + clip.name);
    }

    // The engine's own part: it loads a scene, calls Start and runs what Invoke asked for once its
    // delay has passed on the game clock that it advances.
    public static class Host
    {
        public static float time;
        internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new();

        public static void LoadScene()
        {
            Object.scene.Clear();
            invokes.Clear();
            time = 0;
        }

        public static void Start(MonoBehaviour behaviour) => Call(behaviour, "Start");

        public static void Advance(float seconds)
        {
            time += seconds;
            // Due calls run in the order they fell due; a call may invoke another.
            while (invokes.Where(i => i.due <= time).OrderBy(i => i.due).FirstOrDefault() is { target: not null } call)
            {
                invokes.Remove(call);
                Call(call.target, call.method);
            }
        }

        private static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;

        // The event system delivers a click only while the button is interactable.
        public void Click()
        {
            if (interactable)
            {
                onClick();
            }
        }
    }
}
