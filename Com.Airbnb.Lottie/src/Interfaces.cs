/*
 * Connects Lottie's Java interfaces to .NET in both directions. Each invoker wraps a Java object
 * that already implements an interface, so C# can call its method through JNI. For the two
 * listeners it also supplies a static native entry point that turns an incoming Java call into a
 * call on the managed object. Each implementor creates its own Java object; when Java calls it, it
 * raises the C# EventHandler stored in Handler with a small EventArgs carrying the single
 * argument. The sender given to an implementor's constructor is what its handlers receive.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Airbnb.Lottie {
	/// <summary>
	/// DoNotGenerateAcw=true means no Java callable wrapper class is produced for this type; it
	/// only wraps Java objects that already exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/airbnb/lottie/LottieProperty", DoNotGenerateAcw=true)]
	internal class ILottiePropertyInvoker : global::Java.Lang.Object, global::Com.Airbnb.Lottie.ILottieProperty {

		/// <summary>
		/// Handle of the resolved Java class, read from the shared members object declared at the
		/// end of the class.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members_com_airbnb_lottie_LottieProperty.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hidden from the debugger and editor; the runtime uses this members object to resolve
		/// Java fields and methods for this wrapper.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_airbnb_lottie_LottieProperty; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_airbnb_lottie_LottieProperty.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_airbnb_lottie_LottieProperty.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether the wrapper takes over the
		/// handle (TransferLocalRef, TransferGlobalRef) or leaves it with the caller
		/// (DoNotTransfer).
		/// </summary>
		public ILottiePropertyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Static field initializers run before any instance or property access, so the overrides
		/// above always find it set.
		/// </summary>
		static readonly JniPeerMembers _members_com_airbnb_lottie_LottieProperty = new XAPeerMembers ("com/airbnb/lottie/LottieProperty", typeof (ILottiePropertyInvoker));

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.airbnb.lottie']/interface[@name='LottieProperty']"
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.airbnb.lottie']/interface[@name='LottieTaskIdleListener']"
	[Register ("com/airbnb/lottie/LottieTaskIdleListener", DoNotGenerateAcw=true)]
	internal class ILottieTaskIdleListenerInvoker : global::Java.Lang.Object, ILottieTaskIdleListener {

		static IntPtr java_class_ref {
			get { return _members_com_airbnb_lottie_LottieTaskIdleListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_airbnb_lottie_LottieTaskIdleListener; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_airbnb_lottie_LottieTaskIdleListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_airbnb_lottie_LottieTaskIdleListener.ManagedPeerType; }
		}

		public ILottieTaskIdleListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static readonly JniPeerMembers _members_com_airbnb_lottie_LottieTaskIdleListener = new XAPeerMembers ("com/airbnb/lottie/LottieTaskIdleListener", typeof (ILottieTaskIdleListenerInvoker));

		static Delegate cb_onIdleChanged_OnIdleChanged_Z_V;
		/// <summary>
		/// Builds the JNI-callable delegate for onIdleChanged on first request and returns the
		/// cached one afterwards; the cast to _JniMarshal_PPZ_V fixes the native shape as
		/// environment, this and one boolean, returning void.
		/// </summary>
		static Delegate GetOnIdleChanged_ZHandler ()
		{
			if (cb_onIdleChanged_OnIdleChanged_Z_V == null)
				cb_onIdleChanged_OnIdleChanged_Z_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnIdleChanged_Z);
			return cb_onIdleChanged_OnIdleChanged_Z_V;
		}

		/// <summary>
		/// Reached when Java calls onIdleChanged on a managed implementation; native__this is
		/// looked up with DoNotTransfer because JNI still owns that reference for the duration of
		/// the call.
		/// </summary>
		static void n_OnIdleChanged_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Airbnb.Lottie.ILottieTaskIdleListener __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.ILottieTaskIdleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnIdleChanged (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/interface[@name='LottieTaskIdleListener']/method[@name='onIdleChanged' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public unsafe void OnIdleChanged (bool p0)
		{
			// JNI method name and signature: (Z)V means one boolean parameter and a void return.
			const string __id = "onIdleChanged.(Z)V";
			// One argument slot on the stack, released when the method returns, so a call makes no
			// heap allocation for arguments.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Abstract dispatch sends the call to whichever Java class implements the interface.
			_members_com_airbnb_lottie_LottieTaskIdleListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}

	/// <summary>
	/// Carries the single boolean from onIdleChanged to C# handlers as P0.
	/// </summary>
	public class LottieTaskIdleEventArgs : global::System.EventArgs {
		bool p0;
		public LottieTaskIdleEventArgs (bool p0)
		{
			this.p0 = p0;
		}
		public bool P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Registered under its own Java class name, so Java code can hold and call this object; each
	/// Java call lands in OnIdleChanged below.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/airbnb/lottie/LottieTaskIdleListenerImplementor")]
	internal sealed class ILottieTaskIdleListenerImplementor : global::Java.Lang.Object, global::Com.Airbnb.Lottie.ILottieTaskIdleListener {
		object? sender;
		public EventHandler<LottieTaskIdleEventArgs>? Handler;
		/// <summary>
		/// The base is given IntPtr.Zero with DoNotTransfer, so the object starts without a Java
		/// peer until the steps below create one.
		/// </summary>
		public unsafe ILottieTaskIdleListenerImplementor (object? sender)
			: base (
				global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already present when the runtime built this object for a Java instance
			// that existed first; going on would give it a second Java object.
			if (Handle != global::System.IntPtr.Zero)
				return;

			const string __id = "()V";
			// Creates the Java object through its no-argument constructor ()V; SetHandle attaches
			// the new reference before FinishCreateInstance, so the managed object is bound to its
			// Java object by the time construction completes.
			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance (__id, this, null);

			this.sender = sender;
		}

		public void OnIdleChanged (bool p0)
		{
			// Handler is copied once, so a delegate removed on another thread between the null
			// test and the call cannot cause a null invocation.
			var __h = Handler;
			if (__h != null)
				__h (sender, new LottieTaskIdleEventArgs (p0));
		}

		/// <summary>
		/// True once no delegate is attached, which is the state after the last one is removed with
		/// -=.
		/// </summary>
		internal static bool __IsEmpty (ILottieTaskIdleListenerImplementor value)
		{
			return value.Handler == null;
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.airbnb.lottie']/interface[@name='OnCompositionLoadedListener']"
	[Register ("com/airbnb/lottie/OnCompositionLoadedListener", DoNotGenerateAcw=true)]
	[Obsolete ("This class is obsoleted in this android platform")]
	internal class IOnCompositionLoadedListenerInvoker : global::Java.Lang.Object, global::Com.Airbnb.Lottie.IOnCompositionLoadedListener {
		static IntPtr java_class_ref {
			get { return _members_com_airbnb_lottie_OnCompositionLoadedListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_airbnb_lottie_OnCompositionLoadedListener; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_airbnb_lottie_OnCompositionLoadedListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_airbnb_lottie_OnCompositionLoadedListener.ManagedPeerType; }
		}

		public IOnCompositionLoadedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static readonly JniPeerMembers _members_com_airbnb_lottie_OnCompositionLoadedListener = new XAPeerMembers ("com/airbnb/lottie/OnCompositionLoadedListener", typeof (IOnCompositionLoadedListenerInvoker));

		static Delegate cb_onCompositionLoaded_OnCompositionLoaded_Lcom_airbnb_lottie_LottieComposition__V;
		/// <summary>
		/// Same lazy delegate cache as for onIdleChanged, here typed _JniMarshal_PPL_V:
		/// environment, this and one object reference, returning void.
		/// </summary>
		static Delegate GetOnCompositionLoaded_Lcom_airbnb_lottie_LottieComposition_Handler ()
		{
			if (cb_onCompositionLoaded_OnCompositionLoaded_Lcom_airbnb_lottie_LottieComposition__V == null)
				cb_onCompositionLoaded_OnCompositionLoaded_Lcom_airbnb_lottie_LottieComposition__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCompositionLoaded_Lcom_airbnb_lottie_LottieComposition_);
			return cb_onCompositionLoaded_OnCompositionLoaded_Lcom_airbnb_lottie_LottieComposition__V;
		}

		static void n_OnCompositionLoaded_Lcom_airbnb_lottie_LottieComposition_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both references are lent by JNI for this call, so both lookups use DoNotTransfer;
			// the ! only silences nullable warnings and adds no runtime null check.
			global::Com.Airbnb.Lottie.IOnCompositionLoadedListener __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.IOnCompositionLoadedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Airbnb.Lottie.LottieComposition p0 = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.LottieComposition> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCompositionLoaded (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.airbnb.lottie']/interface[@name='OnCompositionLoadedListener']/method[@name='onCompositionLoaded' and count(parameter)=1 and parameter[1][@type='com.airbnb.lottie.LottieComposition']]"
		public unsafe void OnCompositionLoaded (global::Com.Airbnb.Lottie.LottieComposition p0)
		{
			const string __id = "onCompositionLoaded.(Lcom/airbnb/lottie/LottieComposition;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null composition is sent as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members_com_airbnb_lottie_OnCompositionLoadedListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the JNI call returns, so its wrapper cannot be
				// collected, and its Java reference released, while Java is still using the
				// handle.
				global::System.GC.KeepAlive (p0);
			}
		}

	}

	/// <summary>
	/// Carries the composition from onCompositionLoaded to C# handlers as P0; the implementor below
	/// passes its argument straight through, so P0 can be null.
	/// </summary>
	public class CompositionLoadedEventArgs : global::System.EventArgs {
		global::Com.Airbnb.Lottie.LottieComposition p0;
		public CompositionLoadedEventArgs (global::Com.Airbnb.Lottie.LottieComposition p0)
		{
			this.p0 = p0;
		}
		public global::Com.Airbnb.Lottie.LottieComposition P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/airbnb/lottie/OnCompositionLoadedListenerImplementor")]
	internal sealed class IOnCompositionLoadedListenerImplementor : global::Java.Lang.Object, global::Com.Airbnb.Lottie.IOnCompositionLoadedListener {
		object? sender;
		public EventHandler<CompositionLoadedEventArgs>? Handler;
		/// <summary>
		/// Same construction as the idle-listener implementor: keep a handle that already exists,
		/// otherwise create the Java object and bind it before storing sender.
		/// </summary>
		public unsafe IOnCompositionLoadedListenerImplementor (object? sender)
			: base (
				global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = JniPeerMembers.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance (__id, this, null);

			this.sender = sender;
		}

		public void OnCompositionLoaded (global::Com.Airbnb.Lottie.LottieComposition? p0)
		{
			// Handler is read once before it is tested and invoked, for the same thread reason as
			// in the idle-listener implementor.
			var __h = Handler;
			if (__h != null)
				__h (sender, new CompositionLoadedEventArgs (p0));
		}

		/// <summary>
		/// True when Handler is null, meaning no event subscriber remains.
		/// </summary>
		internal static bool __IsEmpty (IOnCompositionLoadedListenerImplementor value)
		{
			return value.Handler == null;
		}
	}

}
