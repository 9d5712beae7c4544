// Stand-in for the host runtime of .NET for Android (Mono.Android and Java.Interop): only the types and
// members that the binding calls, done for real over JNI against the OpenJDK JVM loaded into this process.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Android.Runtime;
using Java.Interop;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.All)]
	public sealed class RegisterAttribute : Attribute
	{
		/// <summary>
		/// Both constructors drop their arguments, and the class has no Name, Signature or
		/// Connector property, unlike the RegisterAttribute of Mono.Android, which keeps the
		/// registered name, JNI signature and connector.
		/// </summary>
		public RegisterAttribute (string name) { }
		public RegisterAttribute (string name, string signature, string connector) { }
		public bool DoNotGenerateAcw { get; set; }
	}

	/// <summary>
	/// Only two members exist here; the JniHandleOwnership of Mono.Android also has
	/// TransferGlobalRef.
	/// </summary>
	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1 }

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType) { }
	}

	struct JavaVMOption { public IntPtr OptionString, ExtraInfo; }

	unsafe struct JavaVMInitArgs { public int Version, OptionCount; public JavaVMOption* Options; public byte IgnoreUnrecognized; }

	public static unsafe class JNIEnv
	{
		static readonly object gate = new object ();
		static IntPtr vm;
		[ThreadStatic] static IntPtr env;

		// The JVM is created once, on first use; every other thread is attached to it and keeps its own JNIEnv.
		static IntPtr Env {
			get {
				if (env != IntPtr.Zero)
					return env;
				IntPtr e;
				lock (gate) {
					if (vm == IntPtr.Zero)
						return env = CreateJavaVM ();
				}
				if (((delegate* unmanaged<IntPtr, IntPtr*, IntPtr, int>) (*(IntPtr**) vm) [4]) (vm, &e, IntPtr.Zero) != 0)
					throw new InvalidOperationException ("AttachCurrentThread failed");
				return env = e;
			}
		}

		// The bound jars travel beside the app, as an Android app carries them.
		static IntPtr CreateJavaVM ()
		{
			var libjvm = NativeLibrary.Load (Path.Combine (JavaHome (), "lib", "server", "libjvm.so"));
			var create = (delegate* unmanaged<IntPtr*, IntPtr*, JavaVMInitArgs*, int>) NativeLibrary.GetExport (libjvm, "JNI_CreateJavaVM");
			var classPath = Marshal.StringToCoTaskMemUTF8 ("-Djava.class.path=" + string.Join (":", Directory.GetFiles (AppContext.BaseDirectory, "*.jar")));
			var option = new JavaVMOption { OptionString = classPath };
			var args = new JavaVMInitArgs { Version = 0x00010008, OptionCount = 1, Options = &option };
			IntPtr created, e;
			int rc = create (&created, &e, &args);
			Marshal.FreeCoTaskMem (classPath);
			if (rc != 0)
				throw new InvalidOperationException ($"JNI_CreateJavaVM failed: {rc}");
			vm = created;
			return e;
		}

		// JAVA_HOME, else the JDK of the java on PATH, found through its links.
		static string JavaHome ()
		{
			var home = Environment.GetEnvironmentVariable ("JAVA_HOME");
			if (!string.IsNullOrEmpty (home))
				return home;
			var java = (Environment.GetEnvironmentVariable ("PATH") ?? "").Split (':').Select (dir => Path.Combine (dir, "java")).FirstOrDefault (File.Exists)
				?? throw new InvalidOperationException ("No JDK: set JAVA_HOME or put java on PATH");
			var real = File.ResolveLinkTarget (java, true)?.FullName ?? java;
			return Path.GetDirectoryName (Path.GetDirectoryName (real));
		}

		static IntPtr Fn (int index) => (*(IntPtr**) Env) [index];

		// A pending Java exception is cleared and rethrown as Java.Lang.Throwable carrying its toString().
		internal static T Check<T> (T result)
		{
			var e = Env;
			var thrown = ((delegate* unmanaged<IntPtr, IntPtr>) Fn (15)) (e);
			if (thrown == IntPtr.Zero)
				return result;
			((delegate* unmanaged<IntPtr, void>) Fn (17)) (e);
			var type = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr>) Fn (31)) (e, thrown);
			var toString = GetMethodID (type, "toString", "()Ljava/lang/String;");
			var text = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, JniArgumentValue*, IntPtr>) Fn (36)) (e, thrown, toString, null);
			var chars = new char [((delegate* unmanaged<IntPtr, IntPtr, int>) Fn (164)) (e, text)];
			fixed (char* p = chars)
				((delegate* unmanaged<IntPtr, IntPtr, int, int, char*, void>) Fn (220)) (e, text, 0, chars.Length, p);
			DeleteLocalRef (text);
			DeleteLocalRef (type);
			DeleteLocalRef (thrown);
			throw new Java.Lang.Throwable (new string (chars));
		}

		static IntPtr Utf8 (string text) => Marshal.StringToCoTaskMemUTF8 (text);

		static IntPtr Lookup (int function, IntPtr type, string name, string signature)
		{
			IntPtr n = Utf8 (name), s = Utf8 (signature);
			var id = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) Fn (function)) (Env, type, n, s);
			Marshal.FreeCoTaskMem (n);
			Marshal.FreeCoTaskMem (s);
			return Check (id);
		}

		internal static IntPtr FindClass (string name)
		{
			var n = Utf8 (name);
			var local = ((delegate* unmanaged<IntPtr, IntPtr, IntPtr>) Fn (6)) (Env, n);
			Marshal.FreeCoTaskMem (n);
			var global = NewGlobalRef (Check (local));
			DeleteLocalRef (local);
			return global;
		}

		internal static IntPtr GetMethodID (IntPtr type, string name, string signature) => Lookup (33, type, name, signature);

		internal static IntPtr GetFieldID (IntPtr type, string name, string signature) => Lookup (94, type, name, signature);

		internal static IntPtr AllocObject (IntPtr type) => Check (((delegate* unmanaged<IntPtr, IntPtr, IntPtr>) Fn (27)) (Env, type));

		internal static void CallNonvirtualVoidMethod (IntPtr instance, IntPtr type, IntPtr method, JniArgumentValue* args)
		{
			((delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, JniArgumentValue*, void>) Fn (93)) (Env, instance, type, method, args);
			Check (0);
		}

		internal static long GetLongField (IntPtr instance, IntPtr field) => ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, long>) Fn (101)) (Env, instance, field);

		internal static void SetLongField (IntPtr instance, IntPtr field, long value) => ((delegate* unmanaged<IntPtr, IntPtr, IntPtr, long, void>) Fn (110)) (Env, instance, field, value);

		internal static IntPtr NewGlobalRef (IntPtr handle) => ((delegate* unmanaged<IntPtr, IntPtr, IntPtr>) Fn (21)) (Env, handle);

		public static void DeleteLocalRef (IntPtr handle) => ((delegate* unmanaged<IntPtr, IntPtr, void>) Fn (23)) (Env, handle);

		public static IntPtr NewString (string text)
		{
			fixed (char* p = text)
				return Check (((delegate* unmanaged<IntPtr, char*, int, IntPtr>) Fn (163)) (Env, p, text.Length));
		}
	}
}

namespace Java.Interop
{
	[StructLayout (LayoutKind.Explicit)]
	public struct JniArgumentValue
	{
		[FieldOffset (0)] readonly long j;
		[FieldOffset (0)] readonly int i;

		public JniArgumentValue (IntPtr value) : this ((long) value) { }
		public JniArgumentValue (long value) { i = 0; j = value; }
		public JniArgumentValue (int value) { j = 0; i = value; }
	}

	public struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle) => Handle = handle;
		public IntPtr Handle { get; }
	}

	public sealed class JniType
	{
		internal JniType (string name) => PeerReference = new JniObjectReference (JNIEnv.FindClass (name));
		public JniObjectReference PeerReference { get; }
	}

	public class JniPeerMembers
	{
		readonly string jniPeerTypeName;
		JniType type;

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			this.jniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods (this);
			InstanceFields = new JniInstanceFields (this);
		}

		// Looked up on first use, so that no JVM starts while the binding's types are only loaded.
		public JniType JniPeerType => type ??= new JniType (jniPeerTypeName);
		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniInstanceFields InstanceFields { get; }
	}

	public sealed unsafe class JniInstanceMethods
	{
		readonly JniPeerMembers members;

		internal JniInstanceMethods (JniPeerMembers members) => this.members = members;

		// Allocates the Java object; FinishCreateInstance then runs the constructor of that signature on it.
		public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			=> new JniObjectReference (JNIEnv.AllocObject (members.JniPeerType.PeerReference.Handle));

		public void FinishCreateInstance (string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters)
		{
			var type = members.JniPeerType.PeerReference.Handle;
			JNIEnv.CallNonvirtualVoidMethod (self.Handle, type, JNIEnv.GetMethodID (type, "<init>", constructorSignature), parameters);
		}
	}

	public sealed class JniInstanceFields
	{
		readonly JniPeerMembers members;

		internal JniInstanceFields (JniPeerMembers members) => this.members = members;

		// A key is the field's name, a dot, and its JNI type, such as "memsz.J".
		IntPtr Field (string encodedMember)
		{
			int dot = encodedMember.LastIndexOf ('.');
			return JNIEnv.GetFieldID (members.JniPeerType.PeerReference.Handle, encodedMember.Substring (0, dot), encodedMember.Substring (dot + 1));
		}

		public long GetInt64Value (string encodedMember, Java.Lang.Object self) => JNIEnv.GetLongField (self.Handle, Field (encodedMember));

		/// <summary>
		/// Only a long overload is present here, whereas the JniInstanceFields of Java.Interop
		/// offers SetValue for every JNI primitive type and for object references.
		/// </summary>
		public void SetValue (string encodedMember, Java.Lang.Object self, long value) => JNIEnv.SetLongField (self.Handle, Field (encodedMember), value);
	}
}

namespace Java.Lang
{
	public abstract class Object
	{
		protected Object (IntPtr javaReference, JniHandleOwnership transfer) => SetHandle (javaReference, transfer);

		public IntPtr Handle { get; private set; }
		public abstract JniPeerMembers JniPeerMembers { get; }
		protected abstract IntPtr ThresholdClass { get; }
		protected abstract Type ThresholdType { get; }

		// The peer keeps a global reference; with TransferLocalRef the local one it was given is released.
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Handle = value == IntPtr.Zero ? value : JNIEnv.NewGlobalRef (value);
			if (value != IntPtr.Zero && transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (value);
		}
	}

	public class Throwable : Exception
	{
		public Throwable (string message) : base (message) { }
	}
}
