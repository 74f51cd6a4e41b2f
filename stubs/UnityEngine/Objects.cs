// Stand-in for Unity's engine (UnityEngine): objects, components and scripts, with only the members
// that the game's scripts and the start call. PlayerLoop.cs runs them as Unity's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The object stays when the next level is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        internal bool keptOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        private readonly List<KeyValuePair<float, string>> _invokes = new List<KeyValuePair<float, string>>();
        private readonly List<KeyValuePair<float, IEnumerator>> _coroutines = new List<KeyValuePair<float, IEnumerator>>();

        /// <summary>
        /// Calls the named method, private ones too, once that much frame time has passed.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            _invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
        }

        /// <summary>
        /// Runs the routine to its first yield now, and on from there as it asks: the next frame after
        /// null, once the time of a WaitForSeconds has passed, once a WWW's response has arrived.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
                var wait = routine.Current as WaitForSeconds;
                (routine.Current as WWW)?.WaitForResponse();
                _coroutines.Add(new KeyValuePair<float, IEnumerator>(Time.time + (wait != null ? wait.seconds : 0), routine));
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        internal void RunTimers()
        {
            foreach (var invoke in _invokes.Where(i => i.Key <= Time.time).ToList())
            {
                _invokes.Remove(invoke);
                Call(invoke.Value);
            }
            foreach (var coroutine in _coroutines.Where(c => c.Key < Time.time).ToList())
            {
                _coroutines.Remove(coroutine);
                StartCoroutine(coroutine.Value);
            }
        }

        /// <summary>
        /// Calls a message method such as Start or Update where the script has one; what it throws is
        /// logged, as Unity does.
        /// </summary>
        internal void Call(string methodName, params object[] arguments)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(this, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
