// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject and AndroidJavaClass): a Java class is the
// stand-in class of that full name in stubs/; its members are called by name, an AndroidJavaObject argument passed
// as the object it wraps, as JNI does on a phone. An unknown class or member throws.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly object target;

        internal AndroidJavaObject(object target) { this.target = target; }

        public T Call<T>(string methodName, params object[] args)
        {
            return Invoke<T>(target.GetType(), target, BindingFlags.InvokeMethod | BindingFlags.Instance, methodName, args);
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, whose Dispose frees the Java reference.
        /// </summary>
        public void Dispose() { }

        internal static T Invoke<T>(Type type, object target, BindingFlags flags, string name, params object[] args)
        {
            object result = type.InvokeMember(name, flags | BindingFlags.Public, null, target,
                Array.ConvertAll(args, a => a is AndroidJavaObject o ? o.target : a));
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(result) : (T)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className) : base(null)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new TypeLoadException("No Java class " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            CallStatic<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Invoke<T>(type, null, BindingFlags.InvokeMethod | BindingFlags.Static, methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Invoke<T>(type, null, BindingFlags.GetField | BindingFlags.Static, fieldName);
        }
    }
}
