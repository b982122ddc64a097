// Stand-in for the Java side of Mono.Android: Java.Lang (Object, String, StringBuilder,
// ICharSequence only, so that files importing both System and Java.Lang stay unambiguous),
// Java.IO.File, Java.Interop.TypeManager and Android.Runtime (IJavaObject, the JNI entry points
// that generated bindings call, Register attributes). There is no Java VM here: a Java object is
// a plain .NET object, class and method handles are counters, and JNI calls reach no Java code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
            : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; }

        public string Connector { get; }

        public bool DoNotGenerateAcw { get; set; }
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct JValue
    {
        private readonly IntPtr _value;

        public JValue(IJavaObject value)
        {
            _value = value == null ? IntPtr.Zero : value.Handle;
        }
    }

    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>
    /// Handles of Java objects, classes and methods. Objects get a handle when they are created,
    /// classes and methods when they are first looked up; calls into Java do nothing, as no
    /// Java class is loaded.
    /// </summary>
    public static unsafe class JNIEnv
    {
        private static long _next;
        private static readonly ConcurrentDictionary<string, IntPtr> Ids = new ConcurrentDictionary<string, IntPtr>();
        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<object>> Objects = new ConcurrentDictionary<IntPtr, WeakReference<object>>();

        internal static IntPtr NewHandle() => new IntPtr(Interlocked.Increment(ref _next));

        private static IntPtr Id(string key) => Ids.GetOrAdd(key, k => NewHandle());

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = Id("class:" + classname);
            return cachedJniClassHandle;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Id($"method:{kls}:{name}{signature}");

        public static IntPtr GetStaticMethodID(IntPtr jclass, string name, string sig) => Id($"static:{jclass}:{name}{sig}");

        /// <summary>No Java class answers here, so a static object method returns no object.</summary>
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
        }

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod)
        {
        }

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms)
        {
        }
    }

    public static class ResourceIdManager
    {
        /// <summary>Resource ids are final when the app is built; nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.Interop
{
    public static class TypeManager
    {
        /// <summary>Bindings pass their own mappings to LookupTypeMapping; nothing to keep here.</summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
        }

        /// <summary>Mappings are pairs "java/type:Managed.Type, Assembly".</summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
            {
                var colon = mapping.IndexOf(':');
                if (colon > 0 && mapping.Substring(0, colon) == javaType)
                    return mapping.Substring(colon + 1);
            }
            return null;
        }
    }
}

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
    }

    public class Object : IJavaObject
    {
        public Object()
        {
            Handle = JNIEnv.NewHandle();
            JNIEnv.Objects[Handle] = new WeakReference<object>(this);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
            if (handle != IntPtr.Zero)
                JNIEnv.Objects[handle] = new WeakReference<object>(this);
        }

        public IntPtr Handle { get; private set; }

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => typeof(Object);

        /// <summary>The object behind a handle, or null for a zero or unknown handle.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => handle != IntPtr.Zero && JNIEnv.Objects.TryGetValue(handle, out var reference) && reference.TryGetTarget(out var target) ? target as T : null;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (Handle != IntPtr.Zero)
                JNIEnv.Objects.TryRemove(Handle, out _);
            Handle = IntPtr.Zero;
        }

        public override string ToString() => base.ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string s)
        {
            _value = s ?? string.Empty;
        }

        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => _value;
    }

    public sealed class StringBuilder : Object, ICharSequence
    {
        private readonly System.Text.StringBuilder _builder;

        public StringBuilder(ICharSequence seq)
        {
            _builder = new System.Text.StringBuilder(seq?.ToString() ?? string.Empty);
        }

        public StringBuilder Replace(int start, int end, string str)
        {
            _builder.Remove(start, System.Math.Min(end, _builder.Length) - start).Insert(start, str);
            return this;
        }

        public IEnumerator<char> GetEnumerator() => _builder.ToString().GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => _builder.ToString();
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname;
        }

        public string Path { get; }

        public virtual bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);

        /// <summary>Only the owner's read bit matters on Android; here files are readable already.</summary>
        public virtual bool SetReadable(bool readable, bool ownerOnly) => Exists();
    }
}
