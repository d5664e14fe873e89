// Stand-in of the Unity engine, not Unity itself: only the members the game's scripts call,
// each doing its real work, and a line on standard output for what a player would see.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Base of the engine's objects; each is named after the field that holds it.
    /// </summary>
    public class Object
    {
        public string name;

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Print(name + ".SetActive(" + value + ")");
        }

        public override string ToString()
        {
            return name + " active " + activeSelf;
        }
    }

    public class MonoBehaviour : Object
    {
        /// <summary>
        /// Runs the routine up to its first yield at once; the engine resumes it after the Updates.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            Engine.Resume(coroutine);
            Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Stops the coroutine whichever behaviour started it.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float wait;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame's time times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The upper bound is left out.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("Debug.Log: " + message);
        }
    }

    public class Animator : Object
    {
        public void SetTrigger(string trigger)
        {
            Engine.Print(name + ".SetTrigger(" + trigger + ")");
        }
    }

    public class AudioSource : Object
    {
        public void Play()
        {
            Engine.Print(name + ".Play()");
        }
    }

    public class Sprite : Object
    {
    }

    public class RectTransform : Object
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
