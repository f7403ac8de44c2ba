// Stand-in for the Android API: Java.Lang, Java.IO and Android.Runtime as Xamarin binds them.
// Here Java.Lang.Object is a plain .NET object (no JNI handle); it wraps strings and numbers for
// the implicit conversions the app uses (view.Tag = "path"; (string)view.Tag), and Java.IO.File
// works on the local file system.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2, DoNotRegister = 16 }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    /// <summary>Xamarin calls this from the designer's static constructors; ids are resolved by name here (see AndroidHost.UseResources).</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Java.Lang
{
    using Android.Runtime;

    public class Object : IJavaObject
    {
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { }
        public IntPtr Handle => IntPtr.Zero;
        public bool IsDisposed { get; private set; }
        public void Dispose() { Dispose(true); IsDisposed = true; }
        protected virtual void Dispose(bool disposing) { }

        /// <summary>The .NET value a wrapper holds (a string, a number), else this object.</summary>
        public virtual object ToNetValue() => this;

        /// <summary>Wraps a .NET value as Xamarin does when it crosses to Java.</summary>
        public static Object FromNetValue(object value) => value switch
        {
            null => null,
            Object o => o,
            string s => new String(s),
            int i => new Integer(i),
            long l => new Long(l),
            bool b => new Boolean(b),
            _ => new Boxed(value),
        };

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => Convert.ToInt32(value.ToNetValue());
        public static explicit operator long(Object value) => Convert.ToInt64(value.ToNetValue());
        public static explicit operator bool(Object value) => Convert.ToBoolean(value.ToNetValue());

        sealed class Boxed : Object
        {
            readonly object value;
            public Boxed(object value) { this.value = value; }
            public override object ToNetValue() => value;
            public override string ToString() => value.ToString();
            public override bool Equals(object obj) => obj is Boxed b && Equals(b.value, value);
            public override int GetHashCode() => value.GetHashCode();
        }
    }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        string ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public char CharAt(int index) => value[index];
        public int Length() => value.Length;
        public override string ToString() => value;
        public override object ToNetValue() => value;
        public override bool Equals(object obj) => obj is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => value.GetEnumerator();
    }

    public sealed class Integer : Object
    {
        public Integer(int value) { Value = value; }
        public int Value { get; }
        public int IntValue() => Value;
        public override object ToNetValue() => Value;
        public override string ToString() => Value.ToString();
        public override bool Equals(object obj) => obj is Integer i && i.Value == Value;
        public override int GetHashCode() => Value;
    }

    public sealed class Long : Object
    {
        public Long(long value) { Value = value; }
        public long Value { get; }
        public override object ToNetValue() => Value;
        public override string ToString() => Value.ToString();
        public override bool Equals(object obj) => obj is Long l && l.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
    }

    public sealed class Boolean : Object
    {
        public Boolean(bool value) { Value = value; }
        public bool Value { get; }
        public bool BooleanValue() => Value;
        public override object ToNetValue() => Value;
        public override string ToString() => Value ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean b && b.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Thread : Object
    {
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    /// <summary>A path on the local file system.</summary>
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path ?? ""; }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child)) { }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public bool IsDirectory => System.IO.Directory.Exists(Path);
        /// <summary>
        /// This always returns true, even when the directory was already there, while Java's mkdirs
        /// returns false if it created nothing.
        /// </summary>
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(Path); return true; }
        public long Length() => System.IO.File.Exists(Path) ? new System.IO.FileInfo(Path).Length : 0;
        public bool CreateNewFile()
        {
            if (Exists()) return false;
            var dir = System.IO.Path.GetDirectoryName(AbsolutePath);
            // Missing parent folders are created here, while Java's createNewFile throws
            // IOException when the parent directory does not exist.
            if (!string.IsNullOrEmpty(dir)) System.IO.Directory.CreateDirectory(dir);
            System.IO.File.WriteAllBytes(Path, Array.Empty<byte>());
            return true;
        }
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            // A directory that still has entries makes this throw IOException, while Java's delete
            // simply returns false for a non-empty directory.
            if (System.IO.Directory.Exists(Path)) { System.IO.Directory.Delete(Path); return true; }
            return false;
        }
        public override string ToString() => Path;
    }

    public class OutputStream : Java.Lang.Object
    {
        protected System.IO.Stream Stream;
        protected OutputStream() { }
        protected OutputStream(System.IO.Stream stream) { Stream = stream; }
        public virtual void Write(byte[] buffer) => Stream.Write(buffer, 0, buffer.Length);
        public virtual void Flush() => Stream?.Flush();
        public virtual void Close() => Stream?.Dispose();
        protected override void Dispose(bool disposing) { if (disposing) Close(); }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(File file) : base(System.IO.File.Create(file.Path)) { }
        public FileOutputStream(string path) : base(System.IO.File.Create(path)) { }
    }
}

namespace Java.Util
{
    /// <summary>The app imports this namespace; it uses no member of it.</summary>
    public class UUID : Java.Lang.Object
    {
        readonly Guid value;
        UUID(Guid value) { this.value = value; }
        public static UUID RandomUUID() => new UUID(Guid.NewGuid());
        public override string ToString() => value.ToString();
    }
}
