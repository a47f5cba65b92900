// Stand-in for Java.Lang of the Android host (Mono.Android): a plain peer object, no Java runtime.
using System;

namespace Java.Lang
{
    /// <summary>Base of every Java peer; holds a handle that stays set until it is disposed.</summary>
    public class Object : IDisposable, Android.Runtime.IJavaObject
    {
        private static long _nextHandle;

        public Object()
        {
            Handle = new IntPtr(System.Threading.Interlocked.Increment(ref _nextHandle));
        }

        public IntPtr Handle { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            Handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>A Java class, named after the .NET type it was made from.</summary>
    public class Class : Object
    {
        private Class(Type type)
        {
            CanonicalName = type.FullName;
        }

        public string CanonicalName { get; }

        public static Class FromType(Type type) => type == null ? null : new Class(type);
    }

    public class Exception : System.Exception
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    public interface IRunnable
    {
        void Run();
    }
}
