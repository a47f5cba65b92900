/*
 * Wraps four Java model classes for animated text as managed peers, so .NET code can build them
 * and reach their fields and methods over JNI. The four are a keyframe list holder, a style plus
 * range selector pair, a range selector and a text style. Each class keeps one static
 * JniPeerMembers bound to its Java class name, and every constructor, field access and method call
 * finds its Java member through that object by a name and JNI signature string. Constructors
 * return early when a Java instance already backs the object; otherwise they pack argument
 * handles, start creation, adopt the new reference and finish creation, in that order. Field
 * getters take ownership of the local reference JNI returns, setters delete the temporary
 * reference they make, and AnimatableTextFrame also exposes static entry points that let Java
 * calls to isStatic, getKeyframes and toString reach managed code.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Java.Interop;

namespace Com.Airbnb.Lottie.Model.Animatable
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextFrame']"
	[global::Android.Runtime.Register ("com/airbnb/lottie/model/animatable/AnimatableTextFrame", DoNotGenerateAcw=true)]
	public class AnimatableTextFrame : global::Java.Lang.Object {
		/// <summary>
		/// JNI handle of the Java class, read from the shared member table; it returns the same
		/// handle as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table for the Java class
		/// "com/airbnb/lottie/model/animatable/AnimatableTextFrame", paired with this managed type.
		/// Every constructor, method and callback in this class looks up its Java member through
		/// this one static, so the slash-separated name must match the Java class exactly or each
		/// lookup fails at run time.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/airbnb/lottie/model/animatable/AnimatableTextFrame", typeof (AnimatableTextFrame));

		/// <summary>
		/// Hands the base Java.Lang.Object machinery this class's own member table, so inherited
		/// helpers resolve members against AnimatableTextFrame and not a base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle for this level of the type hierarchy; the base class uses it together
		/// with ThresholdType to relate this binding to its Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with the Java class in the member table, which is
		/// AnimatableTextFrame itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// This constructor is required for Android.Runtime.Object.Clone()
		protected AnimatableTextFrame (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextFrame']/constructor[@name='AnimatableTextFrame' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.airbnb.lottie.value.Keyframe&gt;']]"
		[Register (".ctor", "(Ljava/util/List;)V", "")]
		public unsafe AnimatableTextFrame (global::System.Collections.Generic.IList<global::Com.Airbnb.Lottie.Value.Keyframe>? keyframes)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java instance already backs this object, so creating a
			// second one here would leave two Java objects for one wrapper; the constructor then
			// does nothing more.
			if (Handle != IntPtr.Zero)
				return;

			// Turns the managed keyframe list into a JNI local reference to a Java List; that
			// reference is only needed for the constructor call and is released in the finally
			// block.
			var __keyframes = global::Android.Runtime.JavaList<global::Com.Airbnb.Lottie.Value.Keyframe>.ToLocalJniHandle (keyframes);
			try {
				// One argument slot on the stack, matching the single List parameter in the
				// signature "(Ljava/util/List;)V"; it lives only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__keyframes);
				// Passing GetType() rather than a fixed type lets creation follow the runtime type
				// of this object when a managed subclass calls this constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;)V", GetType (), __args);
				// The object adopts the new reference with TransferLocalRef before
				// FinishCreateInstance runs, so the wrapper already owns a valid Handle when the
				// Java constructor is invoked through it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor against the instance just attached, with the same
				// signature and argument array as the start call; the two calls must use identical
				// signatures.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;)V", this, __args);
			} finally {
				// Deletes the local reference made for the list, whether or not creation threw, so
				// repeated construction does not pile up local references.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (__keyframes);
				// Keeps the managed list reachable until the JNI work above is done, so it cannot
				// be collected while its Java copy is still in use.
				GC.KeepAlive (keyframes);
			}
		}

		/// <summary>
		/// Cached delegate for the isStatic callback; it stays null until the handler below is
		/// first asked for it.
		/// </summary>
		static Delegate? cb_isStatic_IsStatic_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on IsStatic. It builds the wrapped delegate on
		/// the first request and returns the cached one on every later request.
		/// </summary>
		static Delegate GetIsStaticHandler ()
		{
			if (cb_isStatic_IsStatic_Z == null)
				cb_isStatic_IsStatic_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsStatic);
			return cb_isStatic_IsStatic_Z;
		}

		/// <summary>
		/// Entry point Java calls for isStatic. It finds the managed object for the Java reference
		/// without taking ownership, because the reference belongs to the caller. It then reads the
		/// virtual IsStatic, so a managed override supplies the boolean handed back to Java.
		/// </summary>
		static bool n_IsStatic (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsStatic;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the getKeyframes callback, filled on first use by the handler below.
		/// </summary>
		static Delegate? cb_getKeyframes_GetKeyframes_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on Keyframes; it creates the delegate once and
		/// then reuses the cached one.
		/// </summary>
		static Delegate GetGetKeyframesHandler ()
		{
			if (cb_getKeyframes_GetKeyframes_Ljava_util_List_ == null)
				cb_getKeyframes_GetKeyframes_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetKeyframes);
			return cb_getKeyframes_GetKeyframes_Ljava_util_List_;
		}

		/// <summary>
		/// Entry point Java calls for getKeyframes. It reads the virtual Keyframes property of the
		/// managed object and converts that list into a new JNI local reference, which is returned
		/// to the Java caller.
		/// </summary>
		static IntPtr n_GetKeyframes (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JavaList.ToLocalJniHandle (__this.Keyframes);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextFrame']/method[@name='isStatic' and count(parameter)=0]"
		public virtual unsafe bool IsStatic {
			// Links this getter to the Java method isStatic with signature "()Z" (no arguments,
			// boolean result) and to GetIsStaticHandler for the reverse direction.
			[Register ("isStatic", "()Z", "GetIsStaticHandler")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "This call is safe because the ctor is preserved by DynamicDependency in the constructor.")]
			get {
				// Lookup key made of the Java method name and its JNI signature; it must match the
				// Java declaration exactly.
				const string __id = "isStatic.()Z";
				// Calls the Java method virtually, so an override in a Java subclass is the one
				// that runs; it passes no arguments.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextFrame']/method[@name='getKeyframes' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.IList Keyframes {
			// Links this getter to Java getKeyframes, which returns a java.util.List, and to
			// GetGetKeyframesHandler for calls coming from Java.
			[Register ("getKeyframes", "()Ljava/util/List;", "GetGetKeyframesHandler")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "This call is safe because the ctor is preserved by DynamicDependency in the constructor.")]
			get {
				// Key for getKeyframes with signature "()Ljava/util/List;", used to find the Java
				// method in the member table.
				const string __id = "getKeyframes.()Ljava/util/List;";
				// Virtual call whose result is a local reference to the Java list.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the Java list as a non-generic IList and takes ownership of the local
				// reference with TransferLocalRef, so the reference is not deleted separately
				// here.
				return global::Android.Runtime.JavaList.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Cached delegate for the toString callback, created on first request.
		/// </summary>
		static Delegate? cb_toString_ToString_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on ToString; it builds the delegate once and
		/// then reuses it.
		/// </summary>
		static Delegate GetToStringHandler ()
		{
			if (cb_toString_ToString_Ljava_lang_String_ == null)
				cb_toString_ToString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToString);
			return cb_toString_ToString_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point Java calls for toString. It resolves the managed object without taking
		/// ownership, calls its ToString, and creates a new Java string from the result to return.
		/// </summary>
		static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextFrame> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewString (__this.ToString ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextFrame']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "GetToStringHandler")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "This call is safe because the ctor is preserved by DynamicDependency in the constructor.")]
		public override unsafe string? ToString ()
		{
			// Key for toString with signature "()Ljava/lang/String;".
			const string __id = "toString.()Ljava/lang/String;";
			// Virtual call, so a Java subclass's toString is used when one exists.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Converts the returned Java string to a managed string and releases the local
			// reference; the return type permits null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}

namespace Com.Airbnb.Lottie.Model.Animatable
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextProperties']"
	[global::Android.Runtime.Register ("com/airbnb/lottie/model/animatable/AnimatableTextProperties", DoNotGenerateAcw=true)]
	public class AnimatableTextProperties : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextProperties']/field[@name='rangeSelector']"
		[Register ("rangeSelector")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextRangeSelector? RangeSelector {
			// Reads the Java field rangeSelector, whose declared type is in the key. GetObject
			// takes ownership of the returned local reference with TransferLocalRef, so the
			// wrapper manages its release.
			get {
				const string __id = "rangeSelector.Lcom/airbnb/lottie/model/animatable/AnimatableTextRangeSelector;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextRangeSelector> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Writing the field needs a JNI reference to the new value, so a temporary local
			// reference is made from the managed object first.
			const string __id = "rangeSelector.Lcom/airbnb/lottie/model/animatable/AnimatableTextRangeSelector;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				// The Java field keeps its own reference once it is assigned, so the temporary one
				// can be deleted in finally even if SetValue throws.
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextProperties']/field[@name='textStyle']"
		[Register ("textStyle")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextStyle? TextStyle {
			// Reads the Java field textStyle through the member table and takes ownership of the
			// returned local reference.
			get {
				const string __id = "textStyle.Lcom/airbnb/lottie/model/animatable/AnimatableTextStyle;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextStyle> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Creates a temporary local reference for the new style, stores it in the Java field,
			// and always deletes the temporary afterwards.
			const string __id = "textStyle.Lcom/airbnb/lottie/model/animatable/AnimatableTextStyle;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// JNI class handle for AnimatableTextProperties, read from its own member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table bound to "com/airbnb/lottie/model/animatable/AnimatableTextProperties";
		/// both field accessors and the constructor resolve their members through it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/airbnb/lottie/model/animatable/AnimatableTextProperties", typeof (AnimatableTextProperties));

		/// <summary>
		/// Gives the base class this type's member table, so inherited helpers use the right Java
		/// class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle paired with ThresholdType for this level of the hierarchy.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type recorded in this class's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// This constructor is required for Android.Runtime.Object.Clone()
		protected AnimatableTextProperties (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextProperties']/constructor[@name='AnimatableTextProperties' and count(parameter)=2 and parameter[1][@type='com.airbnb.lottie.model.animatable.AnimatableTextStyle'] and parameter[2][@type='com.airbnb.lottie.model.animatable.AnimatableTextRangeSelector']]"
		[Register (".ctor", "(Lcom/airbnb/lottie/model/animatable/AnimatableTextStyle;Lcom/airbnb/lottie/model/animatable/AnimatableTextRangeSelector;)V", "")]
		public unsafe AnimatableTextProperties (global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextStyle? textStyle, global::Com.Airbnb.Lottie.Model.Animatable.AnimatableTextRangeSelector? rangeSelector)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java instance already backs this object, leaving that existing
			// peer untouched.
			if (Handle != IntPtr.Zero)
				return;

			// The arguments use the existing handles of the wrappers directly, so no new local
			// references are made and there is nothing to delete afterwards; only the KeepAlive
			// calls are needed in finally.
			try {
				// Two slots, in the order the Java signature lists them: style first, then range
				// selector.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null style is passed as a zero handle, which JNI reads as a Java null
				// argument.
				__args [0] = new JniArgumentValue ((textStyle == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textStyle).Handle);
				// Same null handling for the range selector, which goes in the second slot.
				__args [1] = new JniArgumentValue ((rangeSelector == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rangeSelector).Handle);
				// Starts creation for the runtime type of this object with the two-argument
				// constructor signature.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/airbnb/lottie/model/animatable/AnimatableTextStyle;Lcom/airbnb/lottie/model/animatable/AnimatableTextRangeSelector;)V", GetType (), __args);
				// Adopts the new reference before the Java constructor runs, so
				// FinishCreateInstance can work through this object's Handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor using the same signature and arguments as the start
				// call.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/airbnb/lottie/model/animatable/AnimatableTextStyle;Lcom/airbnb/lottie/model/animatable/AnimatableTextRangeSelector;)V", this, __args);
			} finally {
				// Keeps both argument wrappers alive until the JNI calls finish. Their raw handles
				// were copied into the argument array, and an early collection could release those
				// handles while the call is still using them.
				GC.KeepAlive (textStyle);
				GC.KeepAlive (rangeSelector);
			}
		}

	}
}

namespace Com.Airbnb.Lottie.Model.Animatable
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextRangeSelector']"
	[global::Android.Runtime.Register ("com/airbnb/lottie/model/animatable/AnimatableTextRangeSelector", DoNotGenerateAcw=true)]
	public class AnimatableTextRangeSelector : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextRangeSelector']/field[@name='end']"
		[Register ("end")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue? End {
			// Reads the Java field end as an AnimatableIntegerValue and takes ownership of the
			// returned local reference.
			get {
				const string __id = "end.Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Writes end through a temporary local reference, which is deleted in finally because
			// the field holds its own reference once set.
			const string __id = "end.Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextRangeSelector']/field[@name='offset']"
		[Register ("offset")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue? Offset {
			// Reads the Java field offset in the same way, looked up by name and declared type.
			get {
				const string __id = "offset.Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Stores a new offset through a temporary local reference that is always released
			// afterwards.
			const string __id = "offset.Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextRangeSelector']/field[@name='start']"
		[Register ("start")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue? Start {
			// Reads the Java field start; the type in the key must match the Java field
			// declaration or the lookup fails.
			get {
				const string __id = "start.Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Stores a new start value through the same temporary reference pattern.
			const string __id = "start.Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextRangeSelector']/field[@name='units']"
		[Register ("units")]
		public global::Com.Airbnb.Lottie.Model.Content.TextRangeUnits? Units {
			// Reads the Java field units, whose type TextRangeUnits lives in the content package
			// rather than the animatable one, as the key shows.
			get {
				const string __id = "units.Lcom/airbnb/lottie/model/content/TextRangeUnits;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Content.TextRangeUnits> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Stores the units value through a temporary local reference that is deleted whether
			// or not the write succeeds.
			const string __id = "units.Lcom/airbnb/lottie/model/content/TextRangeUnits;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// JNI class handle for AnimatableTextRangeSelector from its member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table bound to "com/airbnb/lottie/model/animatable/AnimatableTextRangeSelector";
		/// all four field accessors and the constructor go through it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/airbnb/lottie/model/animatable/AnimatableTextRangeSelector", typeof (AnimatableTextRangeSelector));

		/// <summary>
		/// Supplies this type's member table to the base class machinery.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle for this binding level, read from the member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with the Java class in the member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// This constructor is required for Android.Runtime.Object.Clone()
		protected AnimatableTextRangeSelector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextRangeSelector']/constructor[@name='AnimatableTextRangeSelector' and count(parameter)=4 and parameter[1][@type='com.airbnb.lottie.model.animatable.AnimatableIntegerValue'] and parameter[2][@type='com.airbnb.lottie.model.animatable.AnimatableIntegerValue'] and parameter[3][@type='com.airbnb.lottie.model.animatable.AnimatableIntegerValue'] and parameter[4][@type='com.airbnb.lottie.model.content.TextRangeUnits']]"
		[Register (".ctor", "(Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/content/TextRangeUnits;)V", "")]
		public unsafe AnimatableTextRangeSelector (global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue? start, global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue? end, global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue? offset, global::Com.Airbnb.Lottie.Model.Content.TextRangeUnits? units)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Leaves an object that is already backed by a Java instance as it is, without
			// creating another.
			if (Handle != IntPtr.Zero)
				return;

			// Argument handles are borrowed from the wrappers rather than made as new references,
			// so finally only has to keep the wrappers alive.
			try {
				// Four slots in Java signature order: start, end, offset, units. This differs from
				// the order in which the properties are declared above.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null start becomes a zero handle, which is a Java null.
				__args [0] = new JniArgumentValue ((start == null) ? IntPtr.Zero : ((global::Java.Lang.Object) start).Handle);
				__args [1] = new JniArgumentValue ((end == null) ? IntPtr.Zero : ((global::Java.Lang.Object) end).Handle);
				__args [2] = new JniArgumentValue ((offset == null) ? IntPtr.Zero : ((global::Java.Lang.Object) offset).Handle);
				// The fourth slot holds the units object; it is typed in the content package in
				// the signature.
				__args [3] = new JniArgumentValue ((units == null) ? IntPtr.Zero : ((global::Java.Lang.Object) units).Handle);
				// Starts creation with the four-argument signature for the runtime type of this
				// object.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/content/TextRangeUnits;)V", GetType (), __args);
				// Adopts the new reference before the Java constructor body runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and arguments as the start call.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;Lcom/airbnb/lottie/model/content/TextRangeUnits;)V", this, __args);
			} finally {
				// Keeps all four argument wrappers reachable until the JNI calls return, so their
				// copied handles stay valid.
				GC.KeepAlive (start);
				GC.KeepAlive (end);
				GC.KeepAlive (offset);
				GC.KeepAlive (units);
			}
		}

	}
}

namespace Com.Airbnb.Lottie.Model.Animatable
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextStyle']"
	[global::Android.Runtime.Register ("com/airbnb/lottie/model/animatable/AnimatableTextStyle", DoNotGenerateAcw=true)]
	public class AnimatableTextStyle : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextStyle']/field[@name='color']"
		[Register ("color")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableColorValue? Color {
			// Reads the Java field color as an AnimatableColorValue and takes ownership of the
			// local reference returned.
			get {
				const string __id = "color.Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableColorValue> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Writes color through a temporary local reference, deleted in finally since the Java
			// field holds its own reference.
			const string __id = "color.Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextStyle']/field[@name='opacity']"
		[Register ("opacity")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue? Opacity {
			// Reads the Java field opacity, which is an integer animatable value, unlike color and
			// stroke.
			get {
				const string __id = "opacity.Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Stores opacity through a temporary local reference that is always released.
			const string __id = "opacity.Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextStyle']/field[@name='stroke']"
		[Register ("stroke")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableColorValue? Stroke {
			// Reads the Java field stroke; it has the same AnimatableColorValue type as color but
			// is a separate field.
			get {
				const string __id = "stroke.Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableColorValue> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Stores stroke through the same temporary reference pattern.
			const string __id = "stroke.Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextStyle']/field[@name='strokeWidth']"
		[Register ("strokeWidth")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableFloatValue? StrokeWidth {
			// Reads the Java field strokeWidth, typed as AnimatableFloatValue in the key.
			get {
				const string __id = "strokeWidth.Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableFloatValue> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Stores strokeWidth, deleting the temporary local reference afterwards.
			const string __id = "strokeWidth.Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextStyle']/field[@name='tracking']"
		[Register ("tracking")]
		public global::Com.Airbnb.Lottie.Model.Animatable.AnimatableFloatValue? Tracking {
			// Reads the Java field tracking, also an AnimatableFloatValue.
			get {
				const string __id = "tracking.Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.Animatable.AnimatableFloatValue> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
			// Stores tracking through a temporary local reference released in finally.
			const string __id = "tracking.Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// JNI class handle for AnimatableTextStyle, read from its member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table bound to "com/airbnb/lottie/model/animatable/AnimatableTextStyle"; the five
		/// field accessors and the constructor use it for every lookup.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/airbnb/lottie/model/animatable/AnimatableTextStyle", typeof (AnimatableTextStyle));

		/// <summary>
		/// Supplies this class's member table to the base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle for this binding level.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with the Java class in the member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:ReferenceType.MemberWithDynamicallyAccessedMembers, DynamicDependency or DynamicallyAccessedMembersAttribute specified on type passed into generic parameter. Trimmer can't guarantee existence of the requested member and the generic might fail at runtime with MissingMemberException. If the type is obtained via Type.GetType() then try using Type.GetType() overload with 'DynamicallyAccessedMembersTypes.All'", Justification = "https://github.com/xamarin/xamarin-android/issues/6514#issuecomment-818081178")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// This constructor is required for Android.Runtime.Object.Clone()
		protected AnimatableTextStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.airbnb.lottie.model.animatable']/class[@name='AnimatableTextStyle']/constructor[@name='AnimatableTextStyle' and count(parameter)=5 and parameter[1][@type='com.airbnb.lottie.model.animatable.AnimatableColorValue'] and parameter[2][@type='com.airbnb.lottie.model.animatable.AnimatableColorValue'] and parameter[3][@type='com.airbnb.lottie.model.animatable.AnimatableFloatValue'] and parameter[4][@type='com.airbnb.lottie.model.animatable.AnimatableFloatValue'] and parameter[5][@type='com.airbnb.lottie.model.animatable.AnimatableIntegerValue']]"
		[Register (".ctor", "(Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;)V", "")]
		public unsafe AnimatableTextStyle (global::Com.Airbnb.Lottie.Model.Animatable.AnimatableColorValue? color, global::Com.Airbnb.Lottie.Model.Animatable.AnimatableColorValue? stroke, global::Com.Airbnb.Lottie.Model.Animatable.AnimatableFloatValue? strokeWidth, global::Com.Airbnb.Lottie.Model.Animatable.AnimatableFloatValue? tracking, global::Com.Airbnb.Lottie.Model.Animatable.AnimatableIntegerValue? opacity)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once when a Java instance already backs this object.
			if (Handle != IntPtr.Zero)
				return;

			// Argument handles are borrowed from the wrappers, so finally only keeps those
			// wrappers alive and deletes nothing.
			try {
				// Five slots in Java signature order: color, stroke, strokeWidth, tracking, then
				// opacity last, unlike the property order above. Swapping two slots of the same
				// type, such as color and stroke, would still match the signature but store the
				// values in the wrong fields.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// A null color becomes a zero handle, which is a Java null; each of the other
				// slots treats null the same way.
				__args [0] = new JniArgumentValue ((color == null) ? IntPtr.Zero : ((global::Java.Lang.Object) color).Handle);
				__args [1] = new JniArgumentValue ((stroke == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stroke).Handle);
				__args [2] = new JniArgumentValue ((strokeWidth == null) ? IntPtr.Zero : ((global::Java.Lang.Object) strokeWidth).Handle);
				__args [3] = new JniArgumentValue ((tracking == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tracking).Handle);
				// Opacity fills the final slot, matching the integer-value parameter at the end of
				// the signature.
				__args [4] = new JniArgumentValue ((opacity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) opacity).Handle);
				// Starts creation with the five-argument signature for the runtime type of this
				// object.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;)V", GetType (), __args);
				// Adopts the new reference before the Java constructor runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes construction with the same signature and argument array as the start
				// call.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;Lcom/airbnb/lottie/model/animatable/AnimatableColorValue;Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;Lcom/airbnb/lottie/model/animatable/AnimatableFloatValue;Lcom/airbnb/lottie/model/animatable/AnimatableIntegerValue;)V", this, __args);
			} finally {
				// Keeps every argument wrapper reachable until the JNI calls finish, so none of
				// the copied handles is released early.
				GC.KeepAlive (color);
				GC.KeepAlive (stroke);
				GC.KeepAlive (strokeWidth);
				GC.KeepAlive (tracking);
				GC.KeepAlive (opacity);
			}
		}

	}
}
