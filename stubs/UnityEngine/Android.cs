// Stand-in for Unity's Java bridge (not Unity's code): AndroidJavaClass finds the C# stand-in
// class of that Java name (stubs/Android) and calls its static methods and fields by name; an
// unknown class throws, as on a device without it.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly object instance;
        protected readonly Type type;

        internal AndroidJavaObject(object instance, Type type) { this.instance = instance; this.type = type; }

        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(instance, methodName, args); }

        protected object Invoke(object target, string methodName, object[] args)
        {
            MethodInfo method = type.GetMethod(methodName) ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.Message); }
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, Find(className)) { }

        static Type Find(string className)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(null, methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value, value.GetType()) : (T)value;
        }
    }
}
