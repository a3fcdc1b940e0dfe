// Stand-in for the engine's Java bridge (AndroidJavaObject, AndroidJavaClass): calls reach the C# class of the
// same full name in stubs/Android by reflection; AndroidJavaObject arguments are unwrapped, results wrapped.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal Type type;
        internal object instance;

        internal AndroidJavaObject() { }

        /// <summary>
        /// The class name is resolved to a C# type in this assembly and built with Activator,
        /// whereas Unity creates a Java object through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            type = Find(className);
            instance = Activator.CreateInstance(type, Unwrap(args));
        }

        internal static Type Find(string className)
        {
            var t = typeof(AndroidJavaObject).Assembly.GetType(className);
            // Unity reports a missing class as an AndroidJavaException, but this stub throws a
            // plain Exception.
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        static object[] Unwrap(object[] args) { return args.Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray(); }

        static T Wrap<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return result == null ? default(T) : (T)(object)new AndroidJavaObject { type = result.GetType(), instance = result };
            return (T)result;
        }

        internal object Invoke(string methodName, object target, object[] args)
        {
            var a = Unwrap(args);
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var m = type.GetMethods(flags).First(x => x.Name == methodName && x.GetParameters().Length == a.Length
                && x.GetParameters().Zip(a, (p, v) => v == null || p.ParameterType.IsInstanceOfType(v)).All(ok => ok));
            return m.Invoke(target, a);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, instance, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, instance, args)); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, null, args)); }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { type = Find(className); }
    }
}
