// Stand-in for the Unity engine, which is not rebuilt: only the members that the SdkCenter scripts call.
// AndroidJavaClass stands in for the Android side (com.nortefen.dddmj.sdk.SdkManager and the UC SDK,
// a sign-in and billing service that is not rebuilt): it prints each call and answers nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class MonoBehaviour
    {
    }

    public class GameObject
    {
        private static List<GameObject> _objects = new List<GameObject>();
        private List<MonoBehaviour> _components = new List<MonoBehaviour>();
        private string _name;

        public GameObject(string name)
        {
            _name = name;
            _objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return _objects.Find(obj => obj._name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            _components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour component in _components)
            {
                // Only public methods are found, and having no receiver is silently ignored. Unity
                // also reaches private methods and logs an error when no receiver exists.
                var method = component.GetType().GetMethod(methodName);
                if (method != null)
                {
                    method.Invoke(component, new object[] { value });
                }
            }
        }
    }

    public class AndroidJavaClass : IDisposable
    {
        private string _class_name;

        public AndroidJavaClass(string className)
        {
            _class_name = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine(_class_name + "." + methodName + " " + string.Join(" ", args));
        }

        public void Dispose()
        {
        }
    }
}
