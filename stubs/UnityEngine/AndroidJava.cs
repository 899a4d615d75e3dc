// Stand-in for the Unity engine's Java bridge (AndroidJavaObject/AndroidJavaClass): not the engine, just enough for the game's scripts to run.
// Calls go by name, through reflection, to the plain C# stand-ins of the Java classes in stubs/Android (see JavaClasses).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type m_Class;
        internal readonly object m_Instance;

        internal AndroidJavaObject(Type javaClass, object instance) { m_Class = javaClass; m_Instance = instance; }
        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = Find(className);
            m_Instance = Activator.CreateInstance(m_Class, Unwrap(args));
        }

        internal static Type Find(string className)
            => JavaClasses.Find(className) ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);

        public void Call(string methodName, params object[] args) => Invoke(m_Instance, methodName, args, false);
        public T Call<T>(string methodName, params object[] args) => Convert<T>(Invoke(m_Instance, methodName, args, false));
        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args, true);
        public T CallStatic<T>(string methodName, params object[] args) => Convert<T>(Invoke(null, methodName, args, true));
        public T Get<T>(string fieldName) => Convert<T>(Member(fieldName, m_Instance, BindingFlags.Instance));
        public T GetStatic<T>(string fieldName) => Convert<T>(Member(fieldName, null, BindingFlags.Static));
        /// <summary>
        /// Does nothing here; Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        object Invoke(object target, string name, object[] args, bool isStatic)
        {
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            // Picks the first public method with the right name and argument count; Unity chooses
            // the Java overload by the argument types.
            foreach (var m in m_Class.GetMethods(flags))
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    try { return m.Invoke(target, Unwrap(args)); }
                    catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.Message); }
                }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_Class.Name + "." + name);
        }

        object Member(string name, object target, BindingFlags kind)
        {
            if (m_Class.GetField(name, BindingFlags.Public | kind) is FieldInfo f) return f.GetValue(target);
            if (m_Class.GetProperty(name, BindingFlags.Public | kind) is PropertyInfo p) return p.GetValue(target);
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + m_Class.Name + "." + name);
        }

        static object[] Unwrap(object[] args)
        {
            var a = (object[])args.Clone();
            for (int i = 0; i < a.Length; i++) if (a[i] is AndroidJavaObject o) a[i] = o.m_Instance;
            return a;
        }

        static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return value == null ? default : (T)(object)new AndroidJavaObject(value.GetType(), value);
            return value == null ? default : (T)System.Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Find(className), null) { }
    }
}
