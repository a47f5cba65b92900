/*
 * Binds a Java offscreen-layer class and its nested ComposeOp and RenderStrategy types to .NET
 * through JNI, so managed code can call them and managed subclasses can override them. Each type
 * keeps one static JniPeerMembers table, and every method call, field access and construction is
 * routed through it by a "name.signature" key. For each overridable member, a static n_ callback
 * and a lazily cached delegate let Java call back into the managed override. Start takes a parent
 * canvas, bounds and a ComposeOp, and returns a Canvas. The wrappers hold no drawing state of
 * their own besides the JNI handle and these cached delegates.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Airbnb.Lottie.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer']"
	[global::Android.Runtime.Register ("com/airbnb/lottie/utils/OffscreenLayer", DoNotGenerateAcw=true)]
	public partial class OffscreenLayer : global::Java.Lang.Object {

		/// <summary>
		/// JNI class handle of the bound Java class, read from the shared _members table rather
		/// than looked up by name on each use.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's member table, so inherited plumbing
		/// resolves methods against this Java class; the attributes hide it from debuggers and
		/// IntelliSense.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's Java class handle to the Java.Lang.Object base as its threshold
		/// class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with the threshold class above, also taken from _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object by handle; transfer says whether this peer takes over the
		/// given reference or leaves its owner in charge of it.
		/// </summary>
		protected OffscreenLayer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback delegate for finish, shared by all instances and created on first
		/// request by GetFinishHandler.
		/// </summary>
		static Delegate cb_finish_Finish_V;
		/// <summary>
		/// Cached callback delegate for start, filled lazily by its Get..._Handler method in the
		/// same way.
		/// </summary>
		static Delegate cb_start_Start_Landroid_graphics_Canvas_Landroid_graphics_RectF_Lcom_airbnb_lottie_utils_OffscreenLayer_ComposeOp__Landroid_graphics_Canvas_;
	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer']/constructor[@name='OffscreenLayer' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe OffscreenLayer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this peer, so creating
			// a second one here would leave the first unreferenced; construction stops.
			if (Handle != IntPtr.Zero)
				return;
			// The runtime type is passed so that a managed subclass is matched to its own Java
			// class rather than this one.
			JniObjectReference native__this = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// This peer takes over the local reference that came back from StartCreateInstance.
			SetHandle (native__this.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction with the Java no-argument constructor, once the handle from
			// the step above is attached.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);

		}

		/// <summary>
		/// Named in Finish's Register attribute and used when Java needs the native entry for an
		/// override; the wrapper delegate is built once and then reused from cb_finish_Finish_V.
		/// </summary>
		static Delegate GetFinishHandler ()
		{
			if (cb_finish_Finish_V == null)
				cb_finish_Finish_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Finish);
			return cb_finish_Finish_V;
		}

		/// <summary>
		/// Entry point Java calls; it finds the managed peer for native__this without taking
		/// ownership of the reference, then calls the virtual Finish, so a managed override runs.
		/// </summary>
		static void n_Finish (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Finish ();
		}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer']/method[@name='finish' and count(parameter)=0]"
		[Register ("finish", "()V", "GetFinishHandler")]
		public virtual unsafe void Finish ()
		{
			// Forwards to Java finish() with no arguments; the virtual invoke lets a Java-side
			// override run.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("finish.()V", this, null);
		}

		/// <summary>
		/// Same lazy caching as GetFinishHandler, for start; the delegate type takes three object
		/// arguments and returns an object.
		/// </summary>
		static Delegate GetStart_Landroid_graphics_Canvas_Landroid_graphics_RectF_Lcom_airbnb_lottie_utils_OffscreenLayer_ComposeOp_Handler ()
		{
			if (cb_start_Start_Landroid_graphics_Canvas_Landroid_graphics_RectF_Lcom_airbnb_lottie_utils_OffscreenLayer_ComposeOp__Landroid_graphics_Canvas_ == null)
				cb_start_Start_Landroid_graphics_Canvas_Landroid_graphics_RectF_Lcom_airbnb_lottie_utils_OffscreenLayer_ComposeOp__Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_Start_Landroid_graphics_Canvas_Landroid_graphics_RectF_Lcom_airbnb_lottie_utils_OffscreenLayer_ComposeOp_);
			return cb_start_Start_Landroid_graphics_Canvas_Landroid_graphics_RectF_Lcom_airbnb_lottie_utils_OffscreenLayer_ComposeOp__Landroid_graphics_Canvas_;
		}

		/// <summary>
		/// Converts the three raw references into managed wrappers (a zero handle becomes null),
		/// calls the virtual Start, and converts its Canvas back for Java.
		/// </summary>
		static IntPtr n_Start_Landroid_graphics_Canvas_Landroid_graphics_RectF_Lcom_airbnb_lottie_utils_OffscreenLayer_ComposeOp_ (IntPtr jnienv, IntPtr native__this, IntPtr native_parentCanvas, IntPtr native_bounds, IntPtr native_op)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Canvas? parentCanvas = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_parentCanvas, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.RectF? bounds = global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (native_bounds, JniHandleOwnership.DoNotTransfer);
			global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp? op = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp> (native_op, JniHandleOwnership.DoNotTransfer);
			var __ret = __this.Start (parentCanvas, bounds, op);
			// Returned as a new local reference, which is what a JNI method hands back; a null
			// Canvas goes back as a zero handle, which Java reads as null.
			return JNIEnv.ToLocalJniHandle (__ret);
		}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer']/method[@name='start' and count(parameter)=3 and parameter[1][@type='android.graphics.Canvas'] and parameter[2][@type='android.graphics.RectF'] and parameter[3][@type='com.airbnb.lottie.utils.OffscreenLayer.ComposeOp']]"
		[Register ("start", "(Landroid/graphics/Canvas;Landroid/graphics/RectF;Lcom/airbnb/lottie/utils/OffscreenLayer$ComposeOp;)Landroid/graphics/Canvas;", "GetStart_Landroid_graphics_Canvas_Landroid_graphics_RectF_Lcom_airbnb_lottie_utils_OffscreenLayer_ComposeOp_Handler")]
		public virtual unsafe global::Android.Graphics.Canvas? Start (global::Android.Graphics.Canvas? parentCanvas, global::Android.Graphics.RectF? bounds, global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp? op)
		{
			// The finally block runs the KeepAlive calls even when the Java call throws.
			try {
				// Three argument slots on the stack, filled in the order of the Java parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null argument is passed as IntPtr.Zero, which Java receives as null; the cast
				// gives access to Handle.
				__args [0] = new JniArgumentValue (parentCanvas == null ? IntPtr.Zero : ((global::Java.Lang.Object) parentCanvas).Handle);
				__args [1] = new JniArgumentValue (bounds == null ? IntPtr.Zero : ((global::Java.Lang.Object) bounds).Handle);
				__args [2] = new JniArgumentValue (op == null ? IntPtr.Zero : op.Handle);
				// The key must match the Java method's name and JNI signature exactly, or the
				// method lookup fails at run time.
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("start.(Landroid/graphics/Canvas;Landroid/graphics/RectF;Lcom/airbnb/lottie/utils/OffscreenLayer$ComposeOp;)Landroid/graphics/Canvas;", this, __args);
				// Takes ownership of the returned local reference and wraps it as a Canvas; a null
				// result from Java gives null.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the argument wrappers reachable until the Java call has returned, so their
				// Java references cannot be released while the raw handles are still in use.
				GC.KeepAlive (parentCanvas);
				GC.KeepAlive (bounds);
				GC.KeepAlive (op);
			}
		}

		/// <summary>
		/// Member table for the outer Java class; every class_ref, invoke and constructor call
		/// above resolves through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/airbnb/lottie/utils/OffscreenLayer", typeof (OffscreenLayer));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']"
		[global::Android.Runtime.Register ("com/airbnb/lottie/utils/OffscreenLayer$ComposeOp", DoNotGenerateAcw=true)]
		public partial class ComposeOp : global::Java.Lang.Object {


			// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/field[@name='alpha']"
			[Register ("alpha")]
			public int Alpha {
				// Reads the Java int field alpha on every access; no managed copy exists, so a
				// change made on the Java side shows up on the next read.
				get {
					const string __id = "alpha.I";
					return _members.InstanceFields.GetInt32Value (__id, this);
				}
				// Writes straight into the Java field.
				set {
					const string __id = "alpha.I";
					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/field[@name='blendMode']"
			[Register ("blendMode")]
			public global::AndroidX.Core.Graphics.BlendModeCompat? BlendMode {
				// Fetches the Java object field and wraps it, taking over the local reference; a
				// null field gives null.
				get {
					const string __id = "blendMode.Landroidx/core/graphics/BlendModeCompat;";
					return global::Java.Lang.Object.GetObject<global::AndroidX.Core.Graphics.BlendModeCompat>(_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Makes a temporary local reference to value (zero for null, so assigning null
				// clears the Java field), stores it, then frees the temporary; the Java field
				// holds its own reference.
				set {
					const string __id = "blendMode.Landroidx/core/graphics/BlendModeCompat;";
					var __v = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
					} finally {
						// Runs even if SetValue throws, so the temporary local reference is not
						// leaked.
						JNIEnv.DeleteLocalRef (__v);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/field[@name='colorFilter']"
			[Register ("colorFilter")]
			public global::Android.Graphics.ColorFilter? ColorFilter {
				// Same read pattern as BlendMode, against the colorFilter field of type
				// ColorFilter.
				get {
					const string __id = "colorFilter.Landroid/graphics/ColorFilter;";
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.ColorFilter>(_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Same temporary-reference write as BlendMode; assigning null clears the Java
				// field.
				set {
					const string __id = "colorFilter.Landroid/graphics/ColorFilter;";
					var __v = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
					} finally {
						JNIEnv.DeleteLocalRef (__v);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/field[@name='shadow']"
			[Register ("shadow")]
			public global::Com.Airbnb.Lottie.Utils.DropShadow? Shadow {
				// Same read pattern, for the shadow field of type DropShadow.
				get {
					const string __id = "shadow.Lcom/airbnb/lottie/utils/DropShadow;";
					return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.DropShadow>(_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Same write pattern as the other object fields.
				set {
					const string __id = "shadow.Lcom/airbnb/lottie/utils/DropShadow;";
					var __v = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (__v));
					} finally {
						JNIEnv.DeleteLocalRef (__v);
					}
				}
			}

			/// <summary>
			/// Handle of the nested Java class, whose JNI name carries the $ separator, not the
			/// outer class's handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the base at ComposeOp's own member table, so its fields and methods resolve
			/// against the nested class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Threshold class for ComposeOp, taken from its own table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with that threshold class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java ComposeOp by handle, with the same ownership rules as the
			/// outer wrapping constructor.
			/// </summary>
			protected ComposeOp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// One cached callback delegate per overridable member below, each left null until its
			/// handler method is first called.
			/// </summary>
			static Delegate cb_hasBlendMode_HasBlendMode_Z;
			static Delegate cb_hasColorFilter_HasColorFilter_Z;
			static Delegate cb_hasShadow_HasShadow_Z;
			static Delegate cb_isNoop_IsNoop_Z;
			static Delegate cb_isTranslucent_IsTranslucent_Z;
			static Delegate cb_reset_Reset_V;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/constructor[@name='OffscreenLayer.ComposeOp' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe ComposeOp () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same guard as the outer constructor: an attached Java object means no new one is
				// created.
				if (Handle != IntPtr.Zero)
					return;
				// The runtime type lets a managed subclass of ComposeOp get its own Java class.
				JniObjectReference native__this = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Takes over the local reference returned by StartCreateInstance.
				SetHandle (native__this.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor once the handle is attached.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);

			}

			/// <summary>
			/// Lazily builds and caches the callback delegate for hasBlendMode.
			/// </summary>
			static Delegate GetHasBlendModeHandler ()
			{
				if (cb_hasBlendMode_HasBlendMode_Z == null)
					cb_hasBlendMode_HasBlendMode_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasBlendMode);
				return cb_hasBlendMode_HasBlendMode_Z;
			}

			/// <summary>
			/// Java entry point; calls the managed HasBlendMode so an override can answer,
			/// returning the result as a JNI boolean.
			/// </summary>
			static bool n_HasBlendMode (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				bool __ret = __this.HasBlendMode;
				return __ret;
			}

			/// <summary>
			/// Calls the Java method hasBlendMode() on every read rather than inspecting the
			/// BlendMode field here; the answer is whatever that method decides.
			/// </summary>
			public virtual unsafe bool HasBlendMode {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/method[@name='hasBlendMode' and count(parameter)=0]"
				[Register ("hasBlendMode", "()Z", "GetHasBlendModeHandler")]
				get {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasBlendMode.()Z", this, null);
				}
			}

			/// <summary>
			/// Lazily builds and caches the callback delegate for hasColorFilter.
			/// </summary>
			static Delegate GetHasColorFilterHandler ()
			{
				if (cb_hasColorFilter_HasColorFilter_Z == null)
					cb_hasColorFilter_HasColorFilter_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasColorFilter);
				return cb_hasColorFilter_HasColorFilter_Z;
			}

			/// <summary>
			/// Java entry point that defers to the managed HasColorFilter property.
			/// </summary>
			static bool n_HasColorFilter (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				bool __ret = __this.HasColorFilter;
				return __ret;
			}

			/// <summary>
			/// Calls the Java method hasColorFilter() on every read; nothing is computed on the
			/// managed side.
			/// </summary>
			public virtual unsafe bool HasColorFilter {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/method[@name='hasColorFilter' and count(parameter)=0]"
				[Register ("hasColorFilter", "()Z", "GetHasColorFilterHandler")]
				get {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasColorFilter.()Z", this, null);
				}
			}

			/// <summary>
			/// Lazily builds and caches the callback delegate for hasShadow.
			/// </summary>
			static Delegate GetHasShadowHandler ()
			{
				if (cb_hasShadow_HasShadow_Z == null)
					cb_hasShadow_HasShadow_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasShadow);
				return cb_hasShadow_HasShadow_Z;
			}

			/// <summary>
			/// Java entry point that defers to the managed HasShadow property.
			/// </summary>
			static bool n_HasShadow (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				bool __ret = __this.HasShadow;
				return __ret;
			}

			/// <summary>
			/// Calls the Java method hasShadow() on every read.
			/// </summary>
			public virtual unsafe bool HasShadow {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/method[@name='hasShadow' and count(parameter)=0]"
				[Register ("hasShadow", "()Z", "GetHasShadowHandler")]
				get {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasShadow.()Z", this, null);
				}
			}

			/// <summary>
			/// Lazily builds and caches the callback delegate for isNoop.
			/// </summary>
			static Delegate GetIsNoopHandler ()
			{
				if (cb_isNoop_IsNoop_Z == null)
					cb_isNoop_IsNoop_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsNoop);
				return cb_isNoop_IsNoop_Z;
			}

			/// <summary>
			/// Java entry point that defers to the managed IsNoop property.
			/// </summary>
			static bool n_IsNoop (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				bool __ret = __this.IsNoop;
				return __ret;
			}

			/// <summary>
			/// Calls the Java method isNoop() on every read; its rule lives entirely in Java or in
			/// a managed override.
			/// </summary>
			public virtual unsafe bool IsNoop {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/method[@name='isNoop' and count(parameter)=0]"
				[Register ("isNoop", "()Z", "GetIsNoopHandler")]
				get {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isNoop.()Z", this, null);
				}
			}

			/// <summary>
			/// Lazily builds and caches the callback delegate for isTranslucent.
			/// </summary>
			static Delegate GetIsTranslucentHandler ()
			{
				if (cb_isTranslucent_IsTranslucent_Z == null)
					cb_isTranslucent_IsTranslucent_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsTranslucent);
				return cb_isTranslucent_IsTranslucent_Z;
			}

			/// <summary>
			/// Java entry point that defers to the managed IsTranslucent property.
			/// </summary>
			static bool n_IsTranslucent (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				bool __ret = __this.IsTranslucent;
				return __ret;
			}

			/// <summary>
			/// Calls the Java method isTranslucent() on every read.
			/// </summary>
			public virtual unsafe bool IsTranslucent {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/method[@name='isTranslucent' and count(parameter)=0]"
				[Register ("isTranslucent", "()Z", "GetIsTranslucentHandler")]
				get {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isTranslucent.()Z", this, null);
				}
			}

			/// <summary>
			/// Lazily builds and caches the callback delegate for reset.
			/// </summary>
			static Delegate GetResetHandler ()
			{
				if (cb_reset_Reset_V == null)
					cb_reset_Reset_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Reset);
				return cb_reset_Reset_V;
			}

			/// <summary>
			/// Java entry point that calls the virtual Reset, so a managed override runs.
			/// </summary>
			static void n_Reset (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.ComposeOp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.Reset ();
			}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.ComposeOp']/method[@name='reset' and count(parameter)=0]"
			[Register ("reset", "()V", "GetResetHandler")]
			public virtual unsafe void Reset ()
			{
				// Forwards to Java reset(); because the properties above read the Java fields
				// directly, they show whatever reset leaves behind.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("reset.()V", this, null);
			}

			/// <summary>
			/// Member table for the nested ComposeOp class; all of ComposeOp's field and method
			/// keys resolve against it, not against the outer table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/airbnb/lottie/utils/OffscreenLayer$ComposeOp", typeof (ComposeOp));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.RenderStrategy']"
		[global::Android.Runtime.Register ("com/airbnb/lottie/utils/OffscreenLayer$RenderStrategy", DoNotGenerateAcw=true)]
		protected internal sealed partial class RenderStrategy : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.RenderStrategy']/field[@name='BITMAP']"
			[Register ("BITMAP")]
			public static global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy? Bitmap {
				// Fetches the Java static enum constant BITMAP through a JNI call on each read and
				// wraps it; nothing is cached here.
				get {
					const string __id = "BITMAP.Lcom/airbnb/lottie/utils/OffscreenLayer$RenderStrategy;";
					return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.RenderStrategy']/field[@name='DIRECT']"
			[Register ("DIRECT")]
			public static global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy? Direct {
				// Same static-field fetch, for DIRECT.
				get {
					const string __id = "DIRECT.Lcom/airbnb/lottie/utils/OffscreenLayer$RenderStrategy;";
					return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.RenderStrategy']/field[@name='RENDER_NODE']"
			[Register ("RENDER_NODE")]
			public static global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy? RenderNode {
				// Same static-field fetch, for RENDER_NODE.
				get {
					const string __id = "RENDER_NODE.Lcom/airbnb/lottie/utils/OffscreenLayer$RenderStrategy;";
					return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.RenderStrategy']/field[@name='SAVE_LAYER']"
			[Register ("SAVE_LAYER")]
			public static global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy? SaveLayer {
				// Same static-field fetch, for SAVE_LAYER.
				get {
					const string __id = "SAVE_LAYER.Lcom/airbnb/lottie/utils/OffscreenLayer$RenderStrategy;";
					return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Handle of the nested RenderStrategy Java class, read from its own table.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the base at RenderStrategy's member table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Threshold class for RenderStrategy.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with that threshold class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal and wrap-only, so instances come only from Java: the constants above,
			/// ValueOf or Values.
			/// </summary>
			internal RenderStrategy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.RenderStrategy']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/airbnb/lottie/utils/OffscreenLayer$RenderStrategy;", "")]
			public static unsafe global::Java.Lang.Enum? ValueOf (string? name)
			{
				// Copies name into a new Java string local reference. Java's Enum.valueOf rejects
				// a null or unknown name by throwing, and that exception surfaces in managed code.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Static call, so no instance is involved.
					JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/airbnb/lottie/utils/OffscreenLayer$RenderStrategy;", __args);
					// Returned as Java.Lang.Enum, so callers must cast to RenderStrategy;
					// ownership of the local reference passes to the wrapper.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Enum> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the temporary string even if valueOf throws.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie.utils']/class[@name='OffscreenLayer.RenderStrategy']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/airbnb/lottie/utils/OffscreenLayer$RenderStrategy;", "")]
			public static unsafe global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy[]? Values ()
			{
				// Asks Java for a fresh array of all constants on each call.
				JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/airbnb/lottie/utils/OffscreenLayer$RenderStrategy;", null);
				// Converts the Java array into a managed RenderStrategy array and releases the
				// local reference.
				return (global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy[]?) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Airbnb.Lottie.Utils.OffscreenLayer.RenderStrategy));
			}

			/// <summary>
			/// Member table for the nested RenderStrategy class, used by its static fields and
			/// static methods.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/airbnb/lottie/utils/OffscreenLayer$RenderStrategy", typeof (RenderStrategy));
		}

	}
}
