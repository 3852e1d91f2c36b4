// A plain stand-in for the Unity engine: the members that the scripts call, and a player loop.
// It draws and plays nothing; it prints what a player would see or hear, after Time.time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public class Sprite { }

    public class AudioClip
    {
        public string name;
        /// <summary>
        /// length is a writable field here, unlike Unity, where AudioClip.length is read-only and
        /// comes from the audio data.
        /// </summary>
        public float length;
    }

    public static class Time
    {
        public static float time { get; private set; }
        static int Steps;
        static bool Running;
        internal static List<(float Due, MonoBehaviour Target, string Method)> Invokes = new();
        internal static List<MonoBehaviour> Behaviours = new();

        internal static void Print(string text)
        {
            if (Running)
                Console.WriteLine($"{time:F2} {text}");
        }

        // One step of 0.02 s: Start once and FixedUpdate on each active MonoBehaviour, then due Invokes.
        public static bool Step()
        {
            Running = true;
            foreach (MonoBehaviour behaviour in Behaviours.ToList().Where(behaviour => behaviour.gameObject.activeSelf))
            {
                if (!behaviour.Started)
                    behaviour.Call("Start");
                behaviour.Started = true;
                behaviour.Call("FixedUpdate");
            }
            foreach (var call in Invokes.Where(call => call.Due - time < 0.01f).ToList())
            {
                Invokes.Remove(call);
                call.Target.Call(call.Method);
            }
            time = ++Steps / 50f;
            return !Application.Quitting;
        }
    }

    public static class Input
    {
        public static KeyCode HeldKey;
        /// <summary>
        /// Only the one held key counts as down, unlike Unity, which reports every key being held.
        /// </summary>
        public static bool GetKey(KeyCode key) => key == HeldKey;
    }

    public static class Application
    {
        internal static bool Quitting;

        public static void Quit()
        {
            Time.Print("quit");
            Quitting = true;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public float panStereo;

        public void PlayOneShot(AudioClip clip) =>
            Time.Print($"{gameObject.name} plays {clip.name} (volume {volume}, pan {panStereo})");
    }

    public class MonoBehaviour : Component
    {
        internal bool Started;

        public void Invoke(string methodName, float time) => Time.Invokes.Add((Time.time + time, this, methodName));

        /// <summary>
        /// Only non-public instance methods are found, so a public Start or FixedUpdate is never
        /// called here, unlike Unity, which calls them whatever their access.
        /// </summary>
        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        List<Component> Components = new();

        public GameObject(string name) => this.name = name;

        public void SetActive(bool value)
        {
            if (value != activeSelf)
                Time.Print(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            if (component is MonoBehaviour behaviour)
                Time.Behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
    }
}

namespace UnityEngine.SceneManagement { }

namespace UnityEngine.UI
{
    public class Toggle
    {
        public bool isOn;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        string Text;

        public string text
        {
            set
            {
                if (value != Text)
                    UnityEngine.Time.Print(gameObject.name + ": " + value);
                Text = value;
            }
        }
    }
}
