/*
 * Exposes the Java class com/airbnb/lottie/LottieCompositionFactory to C# as static methods, each
 * of which forwards one call across JNI. Every wrapper takes the same path: it fills a
 * stack-allocated JniArgumentValue array, turning C# strings and System.IO.Stream arguments into
 * new local JNI references and passing bound Java objects by their existing handles. It then
 * invokes the Java static method named by a name-plus-signature key through the shared _members
 * table, and wraps any returned object reference as LottieTask or LottieResult. Finally blocks
 * delete the local references the wrapper itself created and keep passed-in managed objects
 * reachable until the Java call is over. Every method ending in Sync returns LottieResult, while
 * its From counterpart returns LottieTask.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Airbnb.Lottie {
	/// <summary>
	/// Binds this managed type to the existing Java class of the same path, and DoNotGenerateAcw
	/// stops a Java callable wrapper class from being emitted for it. The static _members table,
	/// built once for the type from that class name, is the single route every method below uses to
	/// find the Java class and its methods. No public constructor is declared, so C# code reaches
	/// the class through its static methods.
	/// </summary>
	[global::Android.Runtime.Register ("com/airbnb/lottie/LottieCompositionFactory", DoNotGenerateAcw=true)]
	public class LottieCompositionFactory : global::Java.Lang.Object {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026", Justification = "'WeakGlobalRefTarget' is preserved by '_members.JniPeerType'.")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/airbnb/lottie/LottieCompositionFactory", typeof (LottieCompositionFactory));

        /// <summary>
        /// Raw JNI handle of the Java class, read on each access from the peer type held by
        /// _members. It returns the same handle as ThresholdClass below. The handle belongs to
        /// _members, so callers must not delete it or keep it after the class could be unloaded.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026", Justification = "'WeakGlobalRefTarget' is preserved by '_members.JniPeerType'.")]
		internal static nint class_ref {
			// The value is an nint copied out of PeerReference, so reading it creates no new JNI
			// reference that would need releasing.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		/// <summary>
		/// Returns the type's shared _members table instead of building a new one, so any
		/// instance-level member lookups resolve against the same Java class as the static calls in
		/// this file.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType together tell the binding runtime which Java class and
		/// which managed type this binding level stands for. They always describe
		/// LottieCompositionFactory itself, whatever subclass an instance actually is.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026", Justification = "'WeakGlobalRefTarget' is preserved by '_members.JniPeerType'.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is the type passed to XAPeerMembers when _members was built, which is
		/// typeof(LottieCompositionFactory).
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java instance in a managed object; transfer
		/// states whether the new wrapper takes over javaReference (and so must release it) or only
		/// borrows it.
		/// </summary>
		protected LottieCompositionFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='clearCache' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("clearCache", "(Landroid/content/Context;)V", "")]
		public static unsafe void ClearCache (global::Android.Content.Context context)
		{
			// The lookup key is the Java method name, a dot, then the JNI signature. Here
			// (Landroid/content/Context;)V reads as one Context argument and a void return. It
			// must match the Java declaration character for character, since the static method is
			// found by this string when InvokeVoidMethod runs.
			const string __id = "clearCache.(Landroid/content/Context;)V";
			try {
				// One slot, allocated on the stack, so it costs no heap allocation and is released
				// automatically when the method returns; the pointer must not escape the method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context becomes a zero handle, which Java receives as null. Otherwise the
				// Context peer's existing handle is passed as is, so no new reference is made and
				// none has to be deleted afterwards.
				__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The static call runs synchronously on the calling thread; the finally block runs
				// whether it returns or throws.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the managed Context reachable until the Java call has finished, so the
				// garbage collector cannot finalize it and release its handle while Java is still
				// using the value stored in the argument array.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='clearCache' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='boolean']]"
		[Register ("clearCache", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void ClearCache (global::Android.Content.Context context, bool includeNetwork)
		{
			// Z in the signature is a Java boolean, so this overload sends a Context followed by
			// one boolean to a void Java method.
			const string __id = "clearCache.(Landroid/content/Context;Z)V";
			try {
				// Two slots: index 0 for context and index 1 for includeNetwork, in the same order
				// as the signature.
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The C# bool is stored as a JNI boolean value; it is a primitive, so no reference
				// is created and nothing needs cleanup.
				__args [1] = new Java.Interop.JniArgumentValue (includeNetwork);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Only context needs KeepAlive; includeNetwork is a value type copied into the
				// argument array.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromAsset' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromAsset", "(Landroid/content/Context;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromAsset (global::Android.Content.Context context, string fileName)
		{
			// Returns an object of type com/airbnb/lottie/LottieTask, as the part after the
			// closing parenthesis of the signature shows; the Sync overloads further down return
			// LottieResult instead.
			const string __id = "fromAsset.(Landroid/content/Context;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// JNIEnv.NewString copies fileName into a new java.lang.String and returns a local
			// reference to it. It is created before the try so the finally block always has this
			// value to delete.
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// Slot 0 holds the context handle and slot 1 the fileName string, matching the
				// order Context, String in the signature.
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_fileName);
				// InvokeObjectMethod returns a JniObjectReference whose Handle is a local
				// reference to the Java result object.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the local reference over to GetObject, which looks up or
				// creates the managed LottieTask wrapper and takes care of releasing that
				// reference. __rm must therefore not be used or deleted again after this line.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the string's local reference here, on success or failure, stops
				// repeated calls from piling up local references, whose table per thread is
				// limited in size.
				JNIEnv.DeleteLocalRef (native_fileName);
				// KeepAlive runs after the string is deleted; both steps only need to happen once
				// the Java call has returned.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromAsset' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromAsset", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromAsset (global::Android.Content.Context context, string fileName, string cacheKey)
		{
			// Same call as the two-argument FromAsset plus a second String for cacheKey, giving
			// the signature Context, String, String and a LottieTask result.
			const string __id = "fromAsset.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			// A second local string reference is made for cacheKey; each NewString result gets its
			// own DeleteLocalRef in the finally block.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				// Three slots, filled as 0 context, 1 fileName, 2 cacheKey; swapping slots 1 and 2
				// would still match the signature's types and silently pass the two strings the
				// wrong way round.
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_fileName);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned local reference passes to the LottieTask wrapper, as
				// in the overload above.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
				// Both string references are released, in the order they were created, once the
				// call has returned.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromAssetSync' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromAssetSync", "(Landroid/content/Context;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromAssetSync (global::Android.Content.Context context, string fileName)
		{
			// Same arguments as FromAsset(context, fileName), but the Java method is fromAssetSync
			// and it returns a LottieResult object rather than a LottieTask.
			const string __id = "fromAssetSync.(Landroid/content/Context;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// Local reference to a Java copy of fileName, released in the finally block.
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_fileName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject is given LottieResult as its type argument to match the signature's
				// return type, and takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
				// Context stays reachable until the synchronous Java call has returned.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromAssetSync' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromAssetSync", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromAssetSync (global::Android.Content.Context context, string fileName, string cacheKey)
		{
			// Sync variant taking fileName and cacheKey; the signature reads Context, String,
			// String and returns LottieResult.
			const string __id = "fromAssetSync.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			// Second string reference, for cacheKey, deleted alongside the fileName reference.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				// Slots 0, 1 and 2 hold context, fileName and cacheKey in signature order.
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_fileName);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The wrapper built here owns the result reference from now on.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
				// Both string references are deleted whether the call returns or throws.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromInputStream' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.io.InputStream'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromInputStream", "(Landroid/content/Context;Ljava/io/InputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromInputStream (global::Android.Content.Context context, global::System.IO.Stream inputStream, string cacheKey)
		{
			// The signature names java.io.InputStream for the second argument, while the C#
			// parameter is a System.IO.Stream, so the stream has to be converted before it can be
			// passed.
			const string __id = "fromInputStream.(Landroid/content/Context;Ljava/io/InputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// InputStreamAdapter.ToLocalJniHandle wraps the .NET stream in a Java InputStream
			// object and returns a local reference to it, so Java reads through that object into
			// the managed stream.
			IntPtr native_inputStream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (inputStream);
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				// Slot 0 context, slot 1 the adapter reference from above, slot 2 cacheKey.
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_inputStream);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned task's local reference passes to the managed wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes only this wrapper's local reference to the adapter object; the managed
				// stream itself is not disposed here.
				JNIEnv.DeleteLocalRef (native_inputStream);
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
				// Keeps the .NET stream reachable until the Java call has returned, so it is not
				// collected while the adapter may be reading from it.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromInputStreamSync' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.io.InputStream'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromInputStreamSync", "(Landroid/content/Context;Ljava/io/InputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromInputStreamSync (global::Android.Content.Context context, global::System.IO.Stream inputStream, string cacheKey)
		{
			// Sync counterpart of FromInputStream with the same three arguments, returning
			// LottieResult.
			const string __id = "fromInputStreamSync.(Landroid/content/Context;Ljava/io/InputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// The .NET stream is wrapped in a Java InputStream adapter and referred to by a local
			// reference for the length of the call.
			IntPtr native_inputStream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (inputStream);
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_inputStream);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieResult wrapper takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both local references made in this method, the adapter and the cacheKey string,
				// are deleted here.
				JNIEnv.DeleteLocalRef (native_inputStream);
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
				// The context and the stream both stay reachable until this point, after the Java
				// call has returned.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJson' and count(parameter)=2 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='java.lang.String']]"
		[Obsolete ("deprecated")]
		[Register ("fromJson", "(Lorg/json/JSONObject;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromJson (global::Org.Json.JSONObject? json, string? cacheKey)
		{
			// Marked obsolete, so callers get a compiler warning. It passes an org.json JSONObject
			// and a String and returns LottieTask.
			const string __id = "fromJson.(Lorg/json/JSONObject;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// Only cacheKey needs converting; json is already a bound Java object.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// A null json becomes a zero handle (Java null); otherwise the JSONObject peer's
				// own handle is passed and no reference is created.
				__args [0] = new Java.Interop.JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned local reference is handed to the LottieTask wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the cacheKey string was created here, so it is the only reference deleted.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// KeepAlive covers json, the one managed peer whose handle was passed.
				global::System.GC.KeepAlive (json);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonInputStream' and count(parameter)=2 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJsonInputStream", "(Ljava/io/InputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromJsonInputStream (global::System.IO.Stream? stream, string? cacheKey)
		{
			// Takes no Context; the signature starts straight with java.io.InputStream, so slot 0
			// is the stream.
			const string __id = "fromJsonInputStream.(Ljava/io/InputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// The stream is wrapped in a Java InputStream adapter, giving a local reference that
			// must be deleted after the call.
			IntPtr native_stream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (stream);
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// Slot 0 is the stream adapter and slot 1 cacheKey, two slots in total.
				__args [0] = new Java.Interop.JniArgumentValue (native_stream);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned local reference becomes owned by the LottieTask wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both the adapter reference and the string reference are released, in creation
				// order.
				JNIEnv.DeleteLocalRef (native_stream);
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// The .NET stream stays reachable for the whole Java call.
				global::System.GC.KeepAlive (stream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonInputStream' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("fromJsonInputStream", "(Ljava/io/InputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromJsonInputStream (global::System.IO.Stream? stream, string? cacheKey, bool close)
		{
			// Adds a trailing Z (boolean) to the two-argument overload, carried by close.
			const string __id = "fromJsonInputStream.(Ljava/io/InputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieTask;";
			// The local adapter reference for the stream is made before the try, so the finally
			// block can always delete it.
			IntPtr native_stream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (stream);
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue (native_stream);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				// close is stored as a JNI boolean in slot 2; this wrapper itself never closes or
				// disposes the .NET stream.
				__args [2] = new Java.Interop.JniArgumentValue (close);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes ownership of the returned LottieTask reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the two local references made above; close changes nothing about this
				// cleanup.
				JNIEnv.DeleteLocalRef (native_stream);
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// Keeps the stream alive until the Java call is over.
				global::System.GC.KeepAlive (stream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonInputStreamSync' and count(parameter)=2 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJsonInputStreamSync", "(Ljava/io/InputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromJsonInputStreamSync (global::System.IO.Stream? stream, string? cacheKey)
		{
			// Sync form of FromJsonInputStream(stream, cacheKey), returning LottieResult.
			const string __id = "fromJsonInputStreamSync.(Ljava/io/InputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// Adapter reference for the stream, deleted in the finally block.
			IntPtr native_stream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (stream);
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// Two slots, stream then cacheKey, as in the signature.
				__args [0] = new Java.Interop.JniArgumentValue (native_stream);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned local reference passes to the LottieResult wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both local references are deleted whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_stream);
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// The managed stream stays reachable until after the call.
				global::System.GC.KeepAlive (stream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonInputStreamSync' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("fromJsonInputStreamSync", "(Ljava/io/InputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromJsonInputStreamSync (global::System.IO.Stream? stream, string? cacheKey, bool close)
		{
			// Sync form with the extra boolean close; the signature is InputStream, String,
			// boolean and returns LottieResult.
			const string __id = "fromJsonInputStreamSync.(Ljava/io/InputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;";
			// Local adapter reference for the .NET stream.
			IntPtr native_stream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (stream);
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue (native_stream);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				// close goes in slot 2 as a primitive, so it needs no cleanup.
				__args [2] = new Java.Interop.JniArgumentValue (close);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieResult wrapper takes over the returned reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The adapter and string references are released here.
				JNIEnv.DeleteLocalRef (native_stream);
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// KeepAlive holds the stream until after the Java method has returned.
				global::System.GC.KeepAlive (stream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonReader' and count(parameter)=2 and parameter[1][@type='com.airbnb.lottie.parser.moshi.JsonReader'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJsonReader", "(Lcom/airbnb/lottie/parser/moshi/JsonReader;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromJsonReader (global::Com.Airbnb.Lottie.Parser.Moshi.JsonReader? reader, string? cacheKey)
		{
			// Takes a bound JsonReader from the Lottie parser.moshi package together with a
			// cacheKey, and returns LottieTask.
			const string __id = "fromJsonReader.(Lcom/airbnb/lottie/parser/moshi/JsonReader;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// The one new reference in this method is the cacheKey string.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// A null reader is sent as Java null; otherwise the reader's own handle is passed.
				__args [0] = new Java.Interop.JniArgumentValue ((reader == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reader).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned task reference is owned by the new wrapper from here on.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the string reference is deleted, because the reader handle belongs to the
				// reader object.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// The reader stays reachable until the Java call has returned.
				global::System.GC.KeepAlive (reader);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonReaderSync' and count(parameter)=2 and parameter[1][@type='com.airbnb.lottie.parser.moshi.JsonReader'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJsonReaderSync", "(Lcom/airbnb/lottie/parser/moshi/JsonReader;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromJsonReaderSync (global::Com.Airbnb.Lottie.Parser.Moshi.JsonReader? reader, string? cacheKey)
		{
			// Sync form of FromJsonReader, returning LottieResult.
			const string __id = "fromJsonReaderSync.(Lcom/airbnb/lottie/parser/moshi/JsonReader;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// Local string reference for cacheKey, released in the finally block.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// The reader is passed by its existing handle, or as null.
				__args [0] = new Java.Interop.JniArgumentValue ((reader == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reader).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieResult wrapper takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the one local reference made in this method.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// Keeps the reader's peer alive for the length of the call.
				global::System.GC.KeepAlive (reader);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonReaderSync' and count(parameter)=3 and parameter[1][@type='com.airbnb.lottie.parser.moshi.JsonReader'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("fromJsonReaderSync", "(Lcom/airbnb/lottie/parser/moshi/JsonReader;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromJsonReaderSync (global::Com.Airbnb.Lottie.Parser.Moshi.JsonReader? reader, string? cacheKey, bool close)
		{
			// Adds the boolean close after cacheKey; the signature is JsonReader, String, boolean,
			// returning LottieResult.
			const string __id = "fromJsonReaderSync.(Lcom/airbnb/lottie/parser/moshi/JsonReader;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;";
			// The cacheKey string is the only local reference this overload creates.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((reader == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reader).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				// close occupies slot 2 as a JNI boolean.
				__args [2] = new Java.Interop.JniArgumentValue (close);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The result reference passes to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the cacheKey reference after the call.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// The reader stays reachable until here.
				global::System.GC.KeepAlive (reader);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonSource' and count(parameter)=2 and parameter[1][@type='okio.Source'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJsonSource", "(Lokio/Source;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromJsonSource (global::Square.OkIO.ISource? source, string? cacheKey)
		{
			// The source parameter is the C# interface ISource bound to okio.Source; the method
			// returns LottieTask.
			const string __id = "fromJsonSource.(Lokio/Source;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// Local string reference for cacheKey, created before the try.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// The interface value is cast to Java.Lang.Object to read its handle, so a
				// non-null source whose object does not derive from Java.Lang.Object throws
				// InvalidCastException here, before any Java call is made.
				__args [0] = new Java.Interop.JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes over the returned LottieTask reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the cacheKey reference was created, so only it is deleted.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// Keeps the source object reachable until the Java call has finished.
				global::System.GC.KeepAlive (source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonSourceSync' and count(parameter)=2 and parameter[1][@type='okio.Source'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJsonSourceSync", "(Lokio/Source;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromJsonSourceSync (global::Square.OkIO.ISource? source, string? cacheKey)
		{
			// Sync form of FromJsonSource, returning LottieResult.
			const string __id = "fromJsonSourceSync.(Lokio/Source;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// New local string reference for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// Same cast as in FromJsonSource: a non-null source must be a Java.Lang.Object or
				// this line throws.
				__args [0] = new Java.Interop.JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieResult wrapper takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the cacheKey string reference.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// The source stays reachable for the length of the call.
				global::System.GC.KeepAlive (source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonSourceSync' and count(parameter)=3 and parameter[1][@type='okio.Source'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("fromJsonSourceSync", "(Lokio/Source;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromJsonSourceSync (global::Square.OkIO.ISource? source, string? cacheKey, bool close)
		{
			// Adds the boolean close; the signature is Source, String, boolean, returning
			// LottieResult.
			const string __id = "fromJsonSourceSync.(Lokio/Source;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;";
			// Local reference to a Java copy of cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				// close goes into the third slot as a primitive.
				__args [2] = new Java.Interop.JniArgumentValue (close);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned reference passes to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the cacheKey reference once the call has finished.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// KeepAlive on source runs after the Java method has returned.
				global::System.GC.KeepAlive (source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJsonString", "(Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromJsonString (string? json, string? cacheKey)
		{
			// Both arguments are Java strings: the JSON text first, then cacheKey; the result is a
			// LottieTask.
			const string __id = "fromJsonString.(Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// The whole json string is copied into a new Java string and held as a local reference
			// for the call.
			IntPtr native_json = JNIEnv.NewString (json);
			// A second local reference holds cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				// Two slots: 0 the JSON text and 1 cacheKey; both strings share the type String in
				// the signature, so their order is fixed only by these indexes.
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue (native_json);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieTask wrapper takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both strings are deleted; no KeepAlive follows because no managed object's
				// handle was passed, only copies made here.
				JNIEnv.DeleteLocalRef (native_json);
				JNIEnv.DeleteLocalRef (native_cacheKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonStringSync' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromJsonStringSync", "(Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromJsonStringSync (string? json, string? cacheKey)
		{
			// Sync form of FromJsonString, with the same two String arguments and a LottieResult
			// return.
			const string __id = "fromJsonStringSync.(Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// New local reference to a Java copy of the JSON text.
			IntPtr native_json = JNIEnv.NewString (json);
			// New local reference for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue (native_json);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes ownership of the returned LottieResult reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both local string references are released; there are no peers to keep alive.
				JNIEnv.DeleteLocalRef (native_json);
				JNIEnv.DeleteLocalRef (native_cacheKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromJsonSync' and count(parameter)=2 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='java.lang.String']]"
		[Obsolete ("deprecated")]
		[Register ("fromJsonSync", "(Lorg/json/JSONObject;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromJsonSync (global::Org.Json.JSONObject? json, string? cacheKey)
		{
			// Obsolete Sync form of FromJson; a JSONObject and a String go in, a LottieResult
			// comes out.
			const string __id = "fromJsonSync.(Lorg/json/JSONObject;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// cacheKey is the only argument that needs a new reference.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// A null json is sent as Java null; otherwise its existing handle is sent.
				__args [0] = new Java.Interop.JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned local reference passes to the LottieResult wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the cacheKey string reference.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// Keeps the JSONObject reachable until after the call.
				global::System.GC.KeepAlive (json);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromRawRes' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Register ("fromRawRes", "(Landroid/content/Context;I)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromRawRes (global::Android.Content.Context context, int rawRes)
		{
			const string __id = "fromRawRes.(Landroid/content/Context;I)Lcom/airbnb/lottie/LottieTask;";
			// No local references are created in this overload, so the finally block only keeps
			// context alive.
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// rawRes is passed unchanged as a 32-bit int; this wrapper does no range or
				// validity check on it.
				__args [1] = new Java.Interop.JniArgumentValue (rawRes);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned local reference is handed to the LottieTask wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Context stays reachable until the Java call has returned.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromRawRes' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromRawRes", "(Landroid/content/Context;ILjava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromRawRes (global::Android.Content.Context context, int rawRes, string cacheKey)
		{
			// Adds a String cacheKey after the int; the signature reads Context, int, String.
			const string __id = "fromRawRes.(Landroid/content/Context;ILjava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// The one local reference this overload creates, for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				// Slots are filled in signature order: 0 context, 1 rawRes, 2 cacheKey.
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (rawRes);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes over the returned task reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the cacheKey reference after the call.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromRawResSync' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Register ("fromRawResSync", "(Landroid/content/Context;I)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromRawResSync (global::Android.Content.Context context, int rawRes)
		{
			// Sync form of FromRawRes(context, rawRes), returning LottieResult.
			const string __id = "fromRawResSync.(Landroid/content/Context;I)Lcom/airbnb/lottie/LottieResult;";
			// As in FromRawRes, nothing here needs deleting; the try only exists so KeepAlive
			// runs.
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The int resource id is copied into the slot as a primitive.
				__args [1] = new Java.Interop.JniArgumentValue (rawRes);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieResult wrapper takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps context alive through the synchronous call.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromRawResSync' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromRawResSync", "(Landroid/content/Context;ILjava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromRawResSync (global::Android.Content.Context context, int rawRes, string cacheKey)
		{
			// Sync form with cacheKey: Context, int, String in, LottieResult out.
			const string __id = "fromRawResSync.(Landroid/content/Context;ILjava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// Local string reference for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (rawRes);
				// cacheKey goes in slot 2, after the int in slot 1.
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned reference passes to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the cacheKey string once the call is done.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromUrl' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromUrl", "(Landroid/content/Context;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromUrl (global::Android.Content.Context context, string url)
		{
			// Sends a Context and the url as a String and returns LottieTask.
			const string __id = "fromUrl.(Landroid/content/Context;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// The url text is copied into a new Java string held as a local reference; this
			// wrapper does not parse or check it.
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_url);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes over the returned LottieTask reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the url string reference after the call, whether it returned or threw.
				JNIEnv.DeleteLocalRef (native_url);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromUrl' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromUrl", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromUrl (global::Android.Content.Context context, string url, string cacheKey)
		{
			// Adds cacheKey after url; the signature is Context, String, String.
			const string __id = "fromUrl.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			IntPtr native_url = JNIEnv.NewString (url);
			// Second local string reference, for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				// Slots: 0 context, 1 url, 2 cacheKey; url and cacheKey share a type, so swapping
				// them would not be caught by the signature.
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_url);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieTask wrapper takes over the returned reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
				// Both string references are deleted here.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromUrlSync' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromUrlSync", "(Landroid/content/Context;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromUrlSync (global::Android.Content.Context context, string url)
		{
			// Sync form of FromUrl(context, url), returning LottieResult.
			const string __id = "fromUrlSync.(Landroid/content/Context;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// Local reference to a Java copy of url.
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_url);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes ownership of the returned LottieResult reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the url reference whatever the outcome of the call.
				JNIEnv.DeleteLocalRef (native_url);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromUrlSync' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromUrlSync", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromUrlSync (global::Android.Content.Context context, string url, string cacheKey)
		{
			// Sync form with url and cacheKey, returning LottieResult.
			const string __id = "fromUrlSync.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			IntPtr native_url = JNIEnv.NewString (url);
			// Local reference for cacheKey, made right after the url one.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				// Three slots filled in order context, url, cacheKey.
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_url);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The result reference passes to the managed wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
				// Both string references are released after the call.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromZipStream' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.util.zip.ZipInputStream'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromZipStream", "(Landroid/content/Context;Ljava/util/zip/ZipInputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromZipStream (global::Android.Content.Context context, global::Java.Util.Zip.ZipInputStream? inputStream, string? cacheKey)
		{
			// Unlike the InputStream overloads, ZipInputStream here is the bound Java class
			// java.util.zip.ZipInputStream, so it is passed by its own handle and needs no
			// adapter.
			const string __id = "fromZipStream.(Landroid/content/Context;Ljava/util/zip/ZipInputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// cacheKey is the only argument that gets a new local reference.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A null inputStream becomes Java null; otherwise the bound stream's existing
				// handle goes in slot 1.
				__args [1] = new Java.Interop.JniArgumentValue ((inputStream == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputStream).Handle);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned LottieTask reference is owned by the new wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the cacheKey reference is deleted; the stream's handle belongs to its own
				// peer.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
				// Both context and inputStream stay reachable until the call has returned.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromZipStream' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.util.zip.ZipInputStream'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean']]"
		[Register ("fromZipStream", "(Landroid/content/Context;Ljava/util/zip/ZipInputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromZipStream (global::Android.Content.Context context, global::Java.Util.Zip.ZipInputStream? inputStream, string? cacheKey, bool close)
		{
			// The four-argument form: Context, ZipInputStream, String, boolean, returning
			// LottieTask.
			const string __id = "fromZipStream.(Landroid/content/Context;Ljava/util/zip/ZipInputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieTask;";
			// Local string reference for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				// Four slots: 0 context, 1 inputStream, 2 cacheKey, 3 close.
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [4];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue ((inputStream == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputStream).Handle);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				// close is passed as a JNI boolean; this wrapper itself closes nothing.
				__args [3] = new Java.Interop.JniArgumentValue (close);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes over the returned reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the single string reference this overload made.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
				// Keeps the ZipInputStream peer reachable through the call, as well as context.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromZipStream' and count(parameter)=2 and parameter[1][@type='java.util.zip.ZipInputStream'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromZipStream", "(Ljava/util/zip/ZipInputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromZipStream (global::Java.Util.Zip.ZipInputStream? inputStream, string? cacheKey)
		{
			// Context-free form: the signature starts with ZipInputStream, so the stream is in
			// slot 0.
			const string __id = "fromZipStream.(Ljava/util/zip/ZipInputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieTask;";
			// Local string reference for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// The stream's own handle, or a zero handle for null, goes in slot 0.
				__args [0] = new Java.Interop.JniArgumentValue ((inputStream == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputStream).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieTask wrapper takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the cacheKey string reference.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// Only inputStream needs KeepAlive, since no Context is passed.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromZipStream' and count(parameter)=3 and parameter[1][@type='java.util.zip.ZipInputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("fromZipStream", "(Ljava/util/zip/ZipInputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieTask;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieTask FromZipStream (global::Java.Util.Zip.ZipInputStream? inputStream, string? cacheKey, bool close)
		{
			// Context-free form with close: ZipInputStream, String, boolean.
			const string __id = "fromZipStream.(Ljava/util/zip/ZipInputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieTask;";
			// Local reference to a Java copy of cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((inputStream == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputStream).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				// close is the last slot, index 2.
				__args [2] = new Java.Interop.JniArgumentValue (close);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned reference passes to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieTask> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the cacheKey reference after the call.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// Keeps the stream peer reachable until this point.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromZipStreamSync' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.util.zip.ZipInputStream'] and parameter[3][@type='java.lang.String']]"
		[Register ("fromZipStreamSync", "(Landroid/content/Context;Ljava/util/zip/ZipInputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromZipStreamSync (global::Android.Content.Context context, global::Java.Util.Zip.ZipInputStream? inputStream, string? cacheKey)
		{
			// Sync form of FromZipStream(context, inputStream, cacheKey), returning LottieResult.
			const string __id = "fromZipStreamSync.(Landroid/content/Context;Ljava/util/zip/ZipInputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// Local string reference for cacheKey, made before the try.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The bound stream is passed by handle, or as Java null.
				__args [1] = new Java.Interop.JniArgumentValue ((inputStream == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputStream).Handle);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The LottieResult wrapper takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the cacheKey reference is deleted.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
				// Both managed peers stay reachable until the call is over.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromZipStreamSync' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.util.zip.ZipInputStream'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean']]"
		[Register ("fromZipStreamSync", "(Landroid/content/Context;Ljava/util/zip/ZipInputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromZipStreamSync (global::Android.Content.Context context, global::Java.Util.Zip.ZipInputStream? inputStream, string? cacheKey, bool close)
		{
			// Sync form with Context and close: Context, ZipInputStream, String, boolean,
			// returning LottieResult.
			const string __id = "fromZipStreamSync.(Landroid/content/Context;Ljava/util/zip/ZipInputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;";
			// Local reference for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				// Four slots, in the order context, inputStream, cacheKey, close.
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [4];
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new Java.Interop.JniArgumentValue ((inputStream == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputStream).Handle);
				__args [2] = new Java.Interop.JniArgumentValue (native_cacheKey);
				// close is stored as a JNI boolean in slot 3.
				__args [3] = new Java.Interop.JniArgumentValue (close);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes over the returned LottieResult reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the one string reference this overload created.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				global::System.GC.KeepAlive (context);
				// Context and stream are kept alive through the call.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromZipStreamSync' and count(parameter)=2 and parameter[1][@type='java.util.zip.ZipInputStream'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromZipStreamSync", "(Ljava/util/zip/ZipInputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromZipStreamSync (global::Java.Util.Zip.ZipInputStream? inputStream, string? cacheKey)
		{
			// Context-free Sync form: ZipInputStream and String in, LottieResult out.
			const string __id = "fromZipStreamSync.(Ljava/util/zip/ZipInputStream;Ljava/lang/String;)Lcom/airbnb/lottie/LottieResult;";
			// Local string reference for cacheKey.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// Slot 0 holds the stream handle, or zero for null.
				__args [0] = new Java.Interop.JniArgumentValue ((inputStream == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputStream).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The wrapper takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the cacheKey string.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// Keeps the stream peer reachable until the Java method has returned.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='fromZipStreamSync' and count(parameter)=3 and parameter[1][@type='java.util.zip.ZipInputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("fromZipStreamSync", "(Ljava/util/zip/ZipInputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;", "")]
		public static unsafe global::Com.Airbnb.Lottie.LottieResult FromZipStreamSync (global::Java.Util.Zip.ZipInputStream? inputStream, string? cacheKey, bool close)
		{
			// Context-free Sync form with close: ZipInputStream, String, boolean, returning
			// LottieResult.
			const string __id = "fromZipStreamSync.(Ljava/util/zip/ZipInputStream;Ljava/lang/String;Z)Lcom/airbnb/lottie/LottieResult;";
			// Local reference for cacheKey, created before the try.
			IntPtr native_cacheKey = JNIEnv.NewString (cacheKey);
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				__args [0] = new Java.Interop.JniArgumentValue ((inputStream == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputStream).Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_cacheKey);
				// close is the third slot, after stream and cacheKey.
				__args [2] = new Java.Interop.JniArgumentValue (close);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned reference passes to the LottieResult wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the cacheKey reference after the call.
				JNIEnv.DeleteLocalRef (native_cacheKey);
				// The stream stays reachable until here.
				global::System.GC.KeepAlive (inputStream);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='registerLottieTaskIdleListener' and count(parameter)=1 and parameter[1][@type='com.airbnb.lottie.LottieTaskIdleListener']]"
		[Register ("registerLottieTaskIdleListener", "(Lcom/airbnb/lottie/LottieTaskIdleListener;)V", "")]
		public static unsafe void RegisterLottieTaskIdleListener (global::Com.Airbnb.Lottie.ILottieTaskIdleListener listener)
		{
			// Sends one LottieTaskIdleListener object to a void Java method; nothing is returned.
			const string __id = "registerLottieTaskIdleListener.(Lcom/airbnb/lottie/LottieTaskIdleListener;)V";
			// No local references are created, so the finally block only has to keep the listener
			// reachable.
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				// The listener is cast to Java.Lang.Object to read its handle, so a non-null
				// listener must be a Java.Lang.Object subclass or this line throws
				// InvalidCastException before the Java call; null is sent as Java null.
				__args [0] = new Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the listener peer alive until the Java call has returned.
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='setMaxCacheSize' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMaxCacheSize", "(I)V", "")]
		public static unsafe void SetMaxCacheSize (int size)
		{
			// (I)V reads as one int argument and a void return; size is passed through unchanged,
			// with no check on its range or sign here.
			const string __id = "setMaxCacheSize.(I)V";
			// A single stack slot for the int; there is no try/finally because no reference is
			// created and no managed object needs keeping alive.
			JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue (size);
			// The int is handed to the Java static method as is.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/class[@name='LottieCompositionFactory']/method[@name='unregisterLottieTaskIdleListener' and count(parameter)=1 and parameter[1][@type='com.airbnb.lottie.LottieTaskIdleListener']]"
		[Register ("unregisterLottieTaskIdleListener", "(Lcom/airbnb/lottie/LottieTaskIdleListener;)V", "")]
		public static unsafe void UnregisterLottieTaskIdleListener (global::Com.Airbnb.Lottie.ILottieTaskIdleListener listener)
		{
			// Mirror of RegisterLottieTaskIdleListener with the same single-listener signature and
			// void return.
			const string __id = "unregisterLottieTaskIdleListener.(Lcom/airbnb/lottie/LottieTaskIdleListener;)V";
			try {
				JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				// Passing the same managed listener instance that was registered sends the handle
				// of the same Java object; the same cast rule applies as for registration.
				__args [0] = new Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the listener reachable until the Java call is finished.
				global::System.GC.KeepAlive (listener);
			}
		}
	}
}
