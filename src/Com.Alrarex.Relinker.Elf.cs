/*
 * Exposes Java ELF-parsing classes to C# as wrappers around Java objects. Each wrapper holds a JNI
 * handle and sends construction and field access to its Java counterpart through one static
 * JniPeerMembers table per class. An ElfParser is built from a path. An ElfHeader takes a parser,
 * and the 64-bit program and section headers take a parser, a header and an index. Header fields
 * are read and written on the Java object each time, with nothing cached in C#. Program64Header
 * and Section64Header get their field accessors from their abstract bases.
 */
namespace Com.Alrarex.Relinker.Elf
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.Header']"
	[global::Android.Runtime.Register ("com/alrarex/relinker/elf/Elf$Header", DoNotGenerateAcw = true)]
	public class ElfHeader : global::Java.Lang.Object
	{

		/// <summary>
		/// Returns the JNI class reference held by _members. The `new` modifier hides the base
		/// member of the same name, so each wrapper type reports its own Java class.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives Java.Lang.Object this class's member table, so lookups resolve against the Java
		/// class named in _members and not against the base type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this binding
		/// stands for. The runtime compares an instance's actual type with ThresholdType when
		/// deciding how to dispatch into Java.
		/// </summary>
		protected override global::System.IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java object handle, for example one returned from Java. The transfer
		/// value tells this instance how to take over or copy that reference.
		/// </summary>
		protected ElfHeader (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// One table per wrapper class, keyed by the JNI class name, where $ marks a nested Java
		/// class. It holds the class reference and the constructor and field lookups used by this
		/// type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/alrarex/relinker/elf/Elf$Header", typeof (ElfHeader));
		/// <summary>
		/// Creates a new Java Elf$Header from the parser's handle. A null parser reaches the Java
		/// constructor as a null reference.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/alrarex/relinker/elf/ElfParser;)V", "")]
		public unsafe ElfHeader (global::Com.Alrarex.Relinker.Elf.ElfParser parser) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already present when the runtime bound this instance to a Java object
			// before the body ran. Returning here avoids creating a second Java object.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// Holds one JNI argument slot for each parameter in the signature. The array lives on
			// the stack and is valid only during this constructor.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue ((parser == null) ? global::System.IntPtr.Zero : parser.Handle);
			// Passing GetType() rather than typeof(ElfHeader) lets a managed subclass get an
			// object of its own Java type. The signature string must match the Java constructor
			// exactly for the lookup to succeed.
			var __peerConstructor = _members.InstanceMethods.StartCreateInstance ("(Lcom/alrarex/relinker/elf/ElfParser;)V", GetType (), __args);

			// Binds this instance to the new local reference and takes ownership of it before
			// FinishCreateInstance. The object is therefore already tied to its handle during that
			// step.
			SetHandle (__peerConstructor.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

			// Finishes construction with the same signature and arguments given to
			// StartCreateInstance; the two calls must agree.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/alrarex/relinker/elf/ElfParser;)V", this, __args);
			// Keeps the parser wrapper reachable until this point, so finalization cannot release
			// its Java reference while the call still uses its handle.
			global::System.GC.KeepAlive (parser);
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.ProgramHeader']"
	[global::Android.Runtime.Register("com/alrarex/relinker/elf/Elf$ProgramHeader", DoNotGenerateAcw = true)]
	public abstract class ElfProgramHeader : global::Java.Lang.Object
	{

		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		protected ElfProgramHeader (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The field accessors below use this Elf$ProgramHeader table, even on Program64Header
		/// instances, because the fields belong to the Java base class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/alrarex/relinker/elf/Elf$ProgramHeader", typeof (ElfProgramHeader));
		/// <summary>
		/// The managed class is abstract, so this no-argument constructor runs only when a managed
		/// subclass chains to it. No argument array is needed, so null is passed to both create
		/// calls.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ElfProgramHeader () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips object creation when a handle is already attached.
			if (Handle != global::System.IntPtr.Zero)
				return;

			var __peerConstructor = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);

			SetHandle (__peerConstructor.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.ProgramHeader']/field[@name='memsz']"
		[global::Android.Runtime.Register ("memsz")]
		public long Memsz {
			// Each read is a JNI field get keyed by name and signature, where J means Java long.
			// Nothing is cached, so every read crosses into Java.
			get {
				var __ret = _members.InstanceFields.GetInt64Value ("memsz.J", this);
				return __ret;
			}
			set {
				// Writes straight into the Java field, so Java code holding the same object sees
				// the new value.
				_members.InstanceFields.SetValue ("memsz.J", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.ProgramHeader']/field[@name='offset']"
		[global::Android.Runtime.Register ("offset")]
		public long Offset {
			get {
				// Uses the same live read; the key offset.J must match the Java field's name and
				// long type.
				var __ret = _members.InstanceFields.GetInt64Value ("offset.J", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("offset.J", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.ProgramHeader']/field[@name='type']"
		[global::Android.Runtime.Register ("type")]
		public long Type {
			get {
				// To test the segment kind, compare Type with PtLoad or PtDynamic below. Those int
				// constants widen to long in the comparison.
				var __ret = _members.InstanceFields.GetInt64Value ("type.J", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("type.J", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.ProgramHeader']/field[@name='vaddr']"
		[global::Android.Runtime.Register ("vaddr")]
		public long Vaddr {
			get {
				// Reads vaddr fresh from the Java object on each access, like the other fields.
				var __ret = _members.InstanceFields.GetInt64Value ("vaddr.J", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("vaddr.J", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.ProgramHeader']/field[@name='PT_DYNAMIC']"
		[global::Android.Runtime.Register ("PT_DYNAMIC")]
		public const int PtDynamic = (int) (2L);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.ProgramHeader']/field[@name='PT_LOAD']"
		[global::Android.Runtime.Register ("PT_LOAD")]
		public const int PtLoad = (int) (1L);
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.SectionHeader']"
	[global::Android.Runtime.Register ("com/alrarex/relinker/elf/Elf$SectionHeader", DoNotGenerateAcw = true)]
	public abstract class ElfSectionHeader : global::Java.Lang.Object
	{

		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		protected ElfSectionHeader (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The Info accessor resolves through this Elf$SectionHeader table, including on
		/// Section64Header instances.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/alrarex/relinker/elf/Elf$SectionHeader", typeof (ElfSectionHeader));
		/// <summary>
		/// Runs only when a managed subclass chains to it, since this class is abstract. It passes
		/// no arguments to the Java constructor.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ElfSectionHeader () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;

			var __peerConstructor = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);

			SetHandle (__peerConstructor.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Elf.SectionHeader']/field[@name='info']"
		[global::Android.Runtime.Register ("info")]
		public long Info {
			// Reads the Java long field info on each access, with no managed copy kept.
			get {
				var __ret = _members.InstanceFields.GetInt64Value ("info.J", this);
				return __ret;
			}
			set {
				_members.InstanceFields.SetValue ("info.J", this, value);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='ElfParser']"
	[global::Android.Runtime.Register ("com/alrarex/relinker/elf/ElfParser", DoNotGenerateAcw = true)]
	public class ElfParser : global::Java.Lang.Object
	{

		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		protected ElfParser (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Member table for the Java ElfParser class, which the header constructors receive through
		/// the parser's handle.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/alrarex/relinker/elf/ElfParser", typeof (ElfParser));
		/// <summary>
		/// Builds the Java parser from a path. The C# string is first copied into a new Java
		/// string, because JNI takes only Java references.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ElfParser (string path) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;

			// The Java string is a local reference of this call only, released once the constructor has run.
			global::System.IntPtr native_path = global::Android.Runtime.JNIEnv.NewString (path);
			// The finally block deletes the string reference even if StartCreateInstance or the
			// Java constructor throws. The handle set by SetHandle is a separate reference owned
			// by this instance and is not affected.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_path);
				var __peerConstructor = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);

				SetHandle (__peerConstructor.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_path);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Program64Header']"
	[global::Android.Runtime.Register ("com/alrarex/relinker/elf/Program64Header", DoNotGenerateAcw = true)]
	public class Program64Header : global::Com.Alrarex.Relinker.Elf.ElfProgramHeader
	{

		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		protected Program64Header (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Has its own table for Program64Header, but the inherited field accessors still resolve
		/// through the Elf$ProgramHeader table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/alrarex/relinker/elf/Program64Header", typeof (Program64Header));
		/// <summary>
		/// The index is a Java long (J), unlike Section64Header's int (I). The C# parameter type
		/// picks the JniArgumentValue overload, which must match that letter.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/alrarex/relinker/elf/ElfParser;Lcom/alrarex/relinker/elf/Elf$Header;J)V", "")]
		public unsafe Program64Header (global::Com.Alrarex.Relinker.Elf.ElfParser parser, global::Com.Alrarex.Relinker.Elf.ElfHeader header, long index) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
			// Null parser or header wrappers reach Java as null references.
			__args [0] = new global::Java.Interop.JniArgumentValue ((parser == null) ? global::System.IntPtr.Zero : parser.Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((header == null) ? global::System.IntPtr.Zero : header.Handle);
			__args [2] = new global::Java.Interop.JniArgumentValue (index);
			var __peerConstructor = _members.InstanceMethods.StartCreateInstance ("(Lcom/alrarex/relinker/elf/ElfParser;Lcom/alrarex/relinker/elf/Elf$Header;J)V", GetType (), __args);

			SetHandle (__peerConstructor.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

			_members.InstanceMethods.FinishCreateInstance ("(Lcom/alrarex/relinker/elf/ElfParser;Lcom/alrarex/relinker/elf/Elf$Header;J)V", this, __args);
			// Both wrappers stay reachable until Java has finished with their handles.
			global::System.GC.KeepAlive (parser);
			global::System.GC.KeepAlive (header);
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.alrarex.relinker.elf']/class[@name='Section64Header']"
	[global::Android.Runtime.Register ("com/alrarex/relinker/elf/Section64Header", DoNotGenerateAcw = true)]
	public class Section64Header : global::Com.Alrarex.Relinker.Elf.ElfSectionHeader
	{

		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		protected Section64Header (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Has its own table for Section64Header, while Info still resolves through the
		/// Elf$SectionHeader table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/alrarex/relinker/elf/Section64Header", typeof (Section64Header));
		[global::Android.Runtime.Register (".ctor", "(Lcom/alrarex/relinker/elf/ElfParser;Lcom/alrarex/relinker/elf/Elf$Header;I)V", "")]
		public unsafe Section64Header (global::Com.Alrarex.Relinker.Elf.ElfParser parser, global::Com.Alrarex.Relinker.Elf.ElfHeader header, int index) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
			__args [0] = new global::Java.Interop.JniArgumentValue ((parser == null) ? global::System.IntPtr.Zero : parser.Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((header == null) ? global::System.IntPtr.Zero : header.Handle);
			// Stored as a JNI int, since the C# parameter is int.
			__args [2] = new global::Java.Interop.JniArgumentValue (index);
			var __peerConstructor = _members.InstanceMethods.StartCreateInstance ("(Lcom/alrarex/relinker/elf/ElfParser;Lcom/alrarex/relinker/elf/Elf$Header;I)V", GetType (), __args);

			SetHandle (__peerConstructor.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

			_members.InstanceMethods.FinishCreateInstance ("(Lcom/alrarex/relinker/elf/ElfParser;Lcom/alrarex/relinker/elf/Elf$Header;I)V", this, __args);
			// Keeps the parser and header wrappers reachable until FinishCreateInstance has
			// returned.
			global::System.GC.KeepAlive (parser);
			global::System.GC.KeepAlive (header);
		}
	}
}
