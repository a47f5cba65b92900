/*
 * Lets managed code call Java objects that implement three Java interfaces, and lets Java call
 * back into managed implementations of them. Each invoker class wraps a JNI handle. Its public
 * members pack arguments into a JniArgumentValue array and invoke the abstract Java method by its
 * JNI name-and-signature string, through the JniPeerMembers of the interface that declares that
 * method. They then release any local references they created. In the other direction, each static
 * n_ method turns raw JNI pointers back into managed objects without taking ownership and forwards
 * to the managed implementation. Each Get…Handler method builds the delegate that wraps an n_
 * method on first use and caches it in a static field.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;

namespace Com.Airbnb.Lottie.Animation.Content;
// Metadata.xml XPath interface reference: path="/api/package[@name='com.airbnb.lottie.animation.content']/interface[@name='Content']"
[Register("com/airbnb/lottie/animation/content/Content", DoNotGenerateAcw = true)]
internal class IContentInvoker : global::Java.Lang.Object, IContent {
	/// <summary>
	/// Wraps a Java object known only through the Content interface. This shared peer-members
	/// instance resolves the Java class and looks up method IDs for the getName and setContents
	/// signature strings below, so every call from this class goes through it.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members_com_airbnb_lottie_animation_content_Content = new XAPeerMembers ("com/airbnb/lottie/animation/content/Content", typeof (IContentInvoker));

	/// <summary>
	/// Reads the JNI class handle from the peer members on each access instead of caching it. The
	/// peer members own that reference, so callers must not delete it.
	/// </summary>
	static nint java_class_ref {
		get => _members_com_airbnb_lottie_animation_content_Content.JniPeerType.PeerReference.Handle;
	}

	/// <summary>
	/// Hands the base Java.Lang.Object the same peer members used by the calls below, so the base
	/// class and this class resolve against the one Content type.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members_com_airbnb_lottie_animation_content_Content; }
	}

	/// <summary>
	/// Reports the Content interface's class handle as this wrapper's threshold class.
	/// ThresholdType below reports the matching managed type from the same peer members.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override nint ThresholdClass {
		get { return _members_com_airbnb_lottie_animation_content_Content.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members_com_airbnb_lottie_animation_content_Content.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java reference. The transfer value tells the base class whether it takes
	/// over the reference passed in handle or must make its own.
	/// </summary>
	public IContentInvoker (IntPtr handle, JniHandleOwnership transfer)
		: base (handle, transfer)
	{
	}


	/// <summary>
	/// Caches the callback delegate for Java calls to getName. It stays null until
	/// GetGetNameHandler first runs.
	/// </summary>
	static Delegate? cb_getName_GetName_Ljava_lang_String_;
#pragma warning disable 0169
	/// <summary>
	/// Check-then-assign without a lock, so two first calls racing could each build a delegate; the
	/// last assignment is the one kept. Later calls reuse the cached delegate.
	/// </summary>
	static Delegate GetGetNameHandler ()
	{
		if (cb_getName_GetName_Ljava_lang_String_ is null)
			cb_getName_GetName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
		return cb_getName_GetName_Ljava_lang_String_;
	}

	/// <summary>
	/// Entry point for Java calling getName on a managed implementation. It finds the managed
	/// object behind native__this with DoNotTransfer, because Java still owns that reference. It
	/// then copies Name into a new Java string whose handle is returned to the caller.
	/// </summary>
	static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.Name);
	}
#pragma warning restore 0169

	/// <summary>
	/// Calls the Java getName with no arguments, so null is passed where the argument array would
	/// go. The descriptor "()Ljava/lang/String;" means no parameters and a String result.
	/// </summary>
	public unsafe string Name {
		get {
			const string __id = "getName.()Ljava/lang/String;";
			var __rm = _members_com_airbnb_lottie_animation_content_Content.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// TransferLocalRef lets GetString release the local reference returned by the call
			// once it has read the characters. The null-forgiving operator only silences the
			// compiler and does not change a null result.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	/// <summary>
	/// Cached callback delegate for Java calls to setContents, filled on first use by the handler
	/// method below.
	/// </summary>
	static Delegate? cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V;
#pragma warning disable 0169
	static Delegate GetSetContents_Ljava_util_List_Ljava_util_List_Handler ()
	{
		if (cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V is null)
			cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetContents_Ljava_util_List_Ljava_util_List_);
		return cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V;
	}

	/// <summary>
	/// Entry point for Java calling setContents(List, List) on a managed implementation. Both lists
	/// are wrapped as IList views over the Java objects with DoNotTransfer, so the wrappers do not
	/// own or free the caller's references.
	/// </summary>
	static void n_SetContents_Ljava_util_List_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		IList<global::Com.Airbnb.Lottie.Animation.Content.IContent> p0 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
		IList<global::Com.Airbnb.Lottie.Animation.Content.IContent> p1 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer)!;
		__this.SetContents (p0, p1);
	}
#pragma warning restore 0169

	/// <summary>
	/// Passes two lists of Content to the Java setContents. Either list may be null. The descriptor
	/// "(Ljava/util/List;Ljava/util/List;)V" names two List parameters and a void result, which is
	/// why exactly two argument slots are filled below.
	/// </summary>
	public unsafe void SetContents (IList<global::Com.Airbnb.Lottie.Animation.Content.IContent>? p0, IList<global::Com.Airbnb.Lottie.Animation.Content.IContent>? p1)
	{
		const string __id = "setContents.(Ljava/util/List;Ljava/util/List;)V";
		// Each list is turned into a Java list local reference that this method owns. That
		// ownership is why the finally block deletes both.
		IntPtr native_p0 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.ToLocalJniHandle (p0);
		IntPtr native_p1 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.ToLocalJniHandle (p1);
		try {
			// The argument array lives on the stack, so no heap allocation is made per call. Slot
			// order must match the parameter order in the descriptor.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (native_p1);
			// InvokeAbstractVoidMethod looks up the method ID in the Content peer members and
			// dispatches virtually on the wrapped Java object.
			_members_com_airbnb_lottie_animation_content_Content.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Deleting the local references in finally frees their slots in the JNI local
			// reference table even when the Java call throws. Repeated calls from one native frame
			// would otherwise keep filling that table.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			// Keeps the managed lists reachable until the Java call has returned.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}

}
// Metadata.xml XPath interface reference: path="/api/package[@name='com.airbnb.lottie.animation.content']/interface[@name='DrawingContent']"
[Register("com/airbnb/lottie/animation/content/DrawingContent", DoNotGenerateAcw = true)]
internal class IDrawingContentInvoker : global::Java.Lang.Object, global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent {
	/// <summary>
	/// Wraps a Java DrawingContent object and needs two peer-members instances. getName and
	/// setContents are looked up through the Content members, while draw and getBounds use the
	/// DrawingContent members. Using the wrong one would look the method up on the wrong Java type.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members_com_airbnb_lottie_animation_content_Content = new XAPeerMembers ("com/airbnb/lottie/animation/content/Content", typeof (IDrawingContentInvoker));
	static readonly global::Java.Interop.JniPeerMembers _members_com_airbnb_lottie_animation_content_DrawingContent = new XAPeerMembers ("com/airbnb/lottie/animation/content/DrawingContent", typeof (IDrawingContentInvoker));

	/// <summary>
	/// The class reference and the overrides below all use the DrawingContent members, so the base
	/// class treats this wrapper as a DrawingContent peer.
	/// </summary>
	static nint java_class_ref {
		get => _members_com_airbnb_lottie_animation_content_DrawingContent.JniPeerType.PeerReference.Handle;
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members_com_airbnb_lottie_animation_content_DrawingContent; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override nint ThresholdClass {
		get { return _members_com_airbnb_lottie_animation_content_DrawingContent.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members_com_airbnb_lottie_animation_content_DrawingContent.ManagedPeerType; }
	}

	/// <summary>
	/// Same role as the Content invoker's constructor: wraps an existing reference under the given
	/// ownership rule.
	/// </summary>
	public IDrawingContentInvoker (IntPtr handle, JniHandleOwnership transfer)
		: base (handle, transfer)
	{
	}


	/// <summary>
	/// Cached callback delegate for Java calls to draw(Canvas, Matrix, int, DropShadow).
	/// </summary>
	static Delegate? cb_draw_Draw_Landroid_graphics_Canvas_Landroid_graphics_Matrix_ILcom_airbnb_lottie_utils_DropShadow__V;
#pragma warning disable 0169
	/// <summary>
	/// Created on first request and reused afterwards, with the same unlocked check-then-assign as
	/// the other handlers.
	/// </summary>
	static Delegate GetDraw_Landroid_graphics_Canvas_Landroid_graphics_Matrix_ILcom_airbnb_lottie_utils_DropShadow_Handler ()
	{
		if (cb_draw_Draw_Landroid_graphics_Canvas_Landroid_graphics_Matrix_ILcom_airbnb_lottie_utils_DropShadow__V is null)
			cb_draw_Draw_Landroid_graphics_Canvas_Landroid_graphics_Matrix_ILcom_airbnb_lottie_utils_DropShadow__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_V) n_Draw_Landroid_graphics_Canvas_Landroid_graphics_Matrix_ILcom_airbnb_lottie_utils_DropShadow_);
		return cb_draw_Draw_Landroid_graphics_Canvas_Landroid_graphics_Matrix_ILcom_airbnb_lottie_utils_DropShadow__V;
	}

	/// <summary>
	/// Java calls this for draw. p2 is a plain int and arrives as is. The three object pointers are
	/// wrapped with DoNotTransfer and may come out null when Java passed null.
	/// </summary>
	static void n_Draw_Landroid_graphics_Canvas_Landroid_graphics_Matrix_ILcom_airbnb_lottie_utils_DropShadow_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, IntPtr native_p3)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Android.Graphics.Canvas? p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
		global::Android.Graphics.Matrix? p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Matrix> (native_p1, JniHandleOwnership.DoNotTransfer);
		global::Com.Airbnb.Lottie.Utils.DropShadow? p3 = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Utils.DropShadow> (native_p3, JniHandleOwnership.DoNotTransfer);
		__this.Draw (p0, p1, p2, p3);
	}
#pragma warning restore 0169

	/// <summary>
	/// Calls the Java draw. The descriptor
	/// "(Landroid/graphics/Canvas;Landroid/graphics/Matrix;ILcom/airbnb/lottie/utils/DropShadow;)V"
	/// lists four parameters, the third being the primitive I (int). That is why slot 2 below takes
	/// p2 directly.
	/// </summary>
	public unsafe void Draw (global::Android.Graphics.Canvas? p0, global::Android.Graphics.Matrix? p1, int p2, global::Com.Airbnb.Lottie.Utils.DropShadow? p3)
	{
		const string __id = "draw.(Landroid/graphics/Canvas;Landroid/graphics/Matrix;ILcom/airbnb/lottie/utils/DropShadow;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// A null argument becomes IntPtr.Zero, which Java receives as null. Otherwise the
			// wrapper's existing handle is lent for the call, not copied.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// The int is stored by value in its slot, with no reference to create or release.
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			// Dispatched through the DrawingContent peer members, the interface whose method ID
			// matches this descriptor.
			_members_com_airbnb_lottie_animation_content_DrawingContent.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// No DeleteLocalRef is needed because the handles were borrowed from the wrappers.
			// KeepAlive stops those wrappers from being collected and releasing their handles
			// while Java still uses them. p2 needs no KeepAlive because it is a value.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p3);
		}
	}

	/// <summary>
	/// Cached callback delegate for Java calls to getBounds(RectF, Matrix, boolean).
	/// </summary>
	static Delegate? cb_getBounds_GetBounds_Landroid_graphics_RectF_Landroid_graphics_Matrix_Z_V;
#pragma warning disable 0169
	static Delegate GetGetBounds_Landroid_graphics_RectF_Landroid_graphics_Matrix_ZHandler ()
	{
		if (cb_getBounds_GetBounds_Landroid_graphics_RectF_Landroid_graphics_Matrix_Z_V is null)
			cb_getBounds_GetBounds_Landroid_graphics_RectF_Landroid_graphics_Matrix_Z_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_GetBounds_Landroid_graphics_RectF_Landroid_graphics_Matrix_Z);
		return cb_getBounds_GetBounds_Landroid_graphics_RectF_Landroid_graphics_Matrix_Z_V;
	}

	/// <summary>
	/// Java calls this for getBounds. The boolean arrives as p2 directly, and the RectF and Matrix
	/// pointers are wrapped with DoNotTransfer.
	/// </summary>
	static void n_GetBounds_Landroid_graphics_RectF_Landroid_graphics_Matrix_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Android.Graphics.RectF? p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (native_p0, JniHandleOwnership.DoNotTransfer);
		global::Android.Graphics.Matrix? p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Matrix> (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.GetBounds (p0, p1, p2);
	}
#pragma warning restore 0169

	/// <summary>
	/// Calls the Java getBounds. "Z" in the descriptor is the JNI code for boolean, so slot 2 holds
	/// p2. The RectF and Matrix handles are lent from their wrappers, as in Draw.
	/// </summary>
	public unsafe void GetBounds (global::Android.Graphics.RectF? p0, global::Android.Graphics.Matrix? p1, bool p2)
	{
		const string __id = "getBounds.(Landroid/graphics/RectF;Landroid/graphics/Matrix;Z)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2);
			// Also looked up through the DrawingContent peer members.
			_members_com_airbnb_lottie_animation_content_DrawingContent.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Both wrappers stay reachable until the call returns. No local references were
			// created, so none are deleted.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}

	static Delegate? cb_getName_GetName_Ljava_lang_String_;
#pragma warning disable 0169
	static Delegate GetGetNameHandler ()
	{
		if (cb_getName_GetName_Ljava_lang_String_ is null)
			cb_getName_GetName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
		return cb_getName_GetName_Ljava_lang_String_;
	}

	static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The explicit cast to IContent reaches Name as declared on the Content interface. The
		// string is copied into a new Java string for the caller.
		return JNIEnv.NewString (((global::Com.Airbnb.Lottie.Animation.Content.IContent) __this).Name);
	}
#pragma warning restore 0169

	public unsafe string Name {
		get {
			const string __id = "getName.()Ljava/lang/String;";
			// Looked up through the Content peer members, not DrawingContent, because the getName
			// signature belongs to Content.
			var __rm = _members_com_airbnb_lottie_animation_content_Content.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	static Delegate? cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V;
#pragma warning disable 0169
	static Delegate GetSetContents_Ljava_util_List_Ljava_util_List_Handler ()
	{
		if (cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V is null)
			cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetContents_Ljava_util_List_Ljava_util_List_);
		return cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V;
	}

	static void n_SetContents_Ljava_util_List_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IDrawingContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		IList<global::Com.Airbnb.Lottie.Animation.Content.IContent> p0 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// Both Java lists are viewed as IList without taking ownership. The call goes through the
		// IContent cast on the next line.
		IList<global::Com.Airbnb.Lottie.Animation.Content.IContent> p1 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer)!;
		((global::Com.Airbnb.Lottie.Animation.Content.IContent) __this).SetContents (p0, p1);
	}
#pragma warning restore 0169

	public unsafe void SetContents (IList<global::Com.Airbnb.Lottie.Animation.Content.IContent>? p0, IList<global::Com.Airbnb.Lottie.Animation.Content.IContent>? p1)
	{
		const string __id = "setContents.(Ljava/util/List;Ljava/util/List;)V";
		// As in the Content invoker, these local list references are created here and deleted in
		// the finally block.
		IntPtr native_p0 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.ToLocalJniHandle (p0);
		IntPtr native_p1 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.ToLocalJniHandle (p1);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (native_p1);
			// setContents is dispatched through the Content peer members, matching where the
			// method is declared.
			_members_com_airbnb_lottie_animation_content_Content.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}

}
// Metadata.xml XPath interface reference: path="/api/package[@name='com.airbnb.lottie.animation.content']/interface[@name='KeyPathElementContent']"
[Register("com/airbnb/lottie/animation/content/KeyPathElementContent", DoNotGenerateAcw = true)]
internal class IKeyPathElementContentInvoker : global::Java.Lang.Object, global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent {
	/// <summary>
	/// Wraps a Java KeyPathElementContent object and keeps three peer-members instances. getName
	/// and setContents resolve through Content, addValueCallback and resolveKeyPath through
	/// KeyPathElement. The KeyPathElementContent members serve only as this wrapper's own type
	/// below.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members_com_airbnb_lottie_animation_content_Content = new XAPeerMembers ("com/airbnb/lottie/animation/content/Content", typeof (IKeyPathElementContentInvoker));
	static readonly global::Java.Interop.JniPeerMembers _members_com_airbnb_lottie_animation_content_KeyPathElementContent = new XAPeerMembers ("com/airbnb/lottie/animation/content/KeyPathElementContent", typeof (IKeyPathElementContentInvoker));
	static readonly global::Java.Interop.JniPeerMembers _members_com_airbnb_lottie_model_KeyPathElement = new XAPeerMembers ("com/airbnb/lottie/model/KeyPathElement", typeof (IKeyPathElementContentInvoker));

	/// <summary>
	/// Class reference and overrides report KeyPathElementContent as the peer type. Method calls
	/// still pick the declaring interface's members.
	/// </summary>
	static nint java_class_ref {
		get => _members_com_airbnb_lottie_animation_content_KeyPathElementContent.JniPeerType.PeerReference.Handle;
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members_com_airbnb_lottie_animation_content_KeyPathElementContent; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override nint ThresholdClass {
		get { return _members_com_airbnb_lottie_animation_content_KeyPathElementContent.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members_com_airbnb_lottie_animation_content_KeyPathElementContent.ManagedPeerType; }
	}

	public IKeyPathElementContentInvoker (IntPtr handle, JniHandleOwnership transfer)
		: base (handle, transfer)
	{
	}


	static Delegate? cb_getName_GetName_Ljava_lang_String_;
#pragma warning disable 0169
	static Delegate GetGetNameHandler ()
	{
		if (cb_getName_GetName_Ljava_lang_String_ is null)
			cb_getName_GetName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
		return cb_getName_GetName_Ljava_lang_String_;
	}

	static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Casts to IContent to read Name from the Content interface, then returns it to Java as a
		// new string.
		return JNIEnv.NewString (((global::Com.Airbnb.Lottie.Animation.Content.IContent) __this).Name);
	}
#pragma warning restore 0169

	public unsafe string Name {
		get {
			const string __id = "getName.()Ljava/lang/String;";
			// getName resolves through the Content peer members, as in the other two invokers.
			var __rm = _members_com_airbnb_lottie_animation_content_Content.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}

	static Delegate? cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V;
#pragma warning disable 0169
	static Delegate GetSetContents_Ljava_util_List_Ljava_util_List_Handler ()
	{
		if (cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V is null)
			cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetContents_Ljava_util_List_Ljava_util_List_);
		return cb_setContents_SetContents_Ljava_util_List_Ljava_util_List__V;
	}

	static void n_SetContents_Ljava_util_List_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Incoming Java lists are wrapped as IList views with DoNotTransfer, then forwarded
		// through the IContent cast.
		IList<global::Com.Airbnb.Lottie.Animation.Content.IContent> p0 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
		IList<global::Com.Airbnb.Lottie.Animation.Content.IContent> p1 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer)!;
		((global::Com.Airbnb.Lottie.Animation.Content.IContent) __this).SetContents (p0, p1);
	}
#pragma warning restore 0169

	public unsafe void SetContents (IList<global::Com.Airbnb.Lottie.Animation.Content.IContent>? p0, IList<global::Com.Airbnb.Lottie.Animation.Content.IContent>? p1)
	{
		const string __id = "setContents.(Ljava/util/List;Ljava/util/List;)V";
		// The two lists become local Java references owned by this method and released after the
		// call.
		IntPtr native_p0 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.ToLocalJniHandle (p0);
		IntPtr native_p1 = JavaList<global::Com.Airbnb.Lottie.Animation.Content.IContent>.ToLocalJniHandle (p1);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (native_p1);
			// Content peer members again, since setContents is a Content method.
			_members_com_airbnb_lottie_animation_content_Content.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}

	/// <summary>
	/// Cached callback delegate for Java calls to addValueCallback(Object, LottieValueCallback).
	/// </summary>
	static Delegate? cb_addValueCallback_AddValueCallback_Ljava_lang_Object_Lcom_airbnb_lottie_value_LottieValueCallback__V;
#pragma warning disable 0169
	/// <summary>
	/// Filled on first request and reused afterwards.
	/// </summary>
	static Delegate GetAddValueCallback_Ljava_lang_Object_Lcom_airbnb_lottie_value_LottieValueCallback_Handler ()
	{
		if (cb_addValueCallback_AddValueCallback_Ljava_lang_Object_Lcom_airbnb_lottie_value_LottieValueCallback__V is null)
			cb_addValueCallback_AddValueCallback_Ljava_lang_Object_Lcom_airbnb_lottie_value_LottieValueCallback__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddValueCallback_Ljava_lang_Object_Lcom_airbnb_lottie_value_LottieValueCallback_);
		return cb_addValueCallback_AddValueCallback_Ljava_lang_Object_Lcom_airbnb_lottie_value_LottieValueCallback__V;
	}

	/// <summary>
	/// Java calls this for addValueCallback. Both objects are wrapped with DoNotTransfer. The
	/// null-forgiving operators on the next call only silence the compiler, so a Java null still
	/// reaches the managed implementation as null.
	/// </summary>
	static void n_AddValueCallback_Ljava_lang_Object_Lcom_airbnb_lottie_value_LottieValueCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// p0 is typed only as Object, so GetObject returns a general Java.Lang.Object wrapper for
		// whatever Java passed.
		global::Java.Lang.Object? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
		global::Com.Airbnb.Lottie.Value.LottieValueCallback? p1 = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Value.LottieValueCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
		((global::Com.Airbnb.Lottie.Model.IKeyPathElement) __this).AddValueCallback (p0!, p1!);
	}
#pragma warning restore 0169

	/// <summary>
	/// Calls the Java addValueCallback. p0 is a Java.Lang.Object and p1 may be null. Slot 0 holds a
	/// new local reference, and slot 1 holds p1's borrowed handle or IntPtr.Zero.
	/// </summary>
	public unsafe void AddValueCallback (global::Java.Lang.Object p0, global::Com.Airbnb.Lottie.Value.LottieValueCallback? p1)
	{
		const string __id = "addValueCallback.(Ljava/lang/Object;Lcom/airbnb/lottie/value/LottieValueCallback;)V";
		// JNIEnv.ToLocalJniHandle makes a local reference owned by this method, which is why it
		// alone is deleted in the finally block. p1's handle is only borrowed.
		IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// Dispatched through the KeyPathElement peer members, the interface this signature
			// belongs to.
			_members_com_airbnb_lottie_model_KeyPathElement.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Frees the local reference whether or not the Java call threw. The KeepAlive calls
			// hold both wrappers until after the call.
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}

	/// <summary>
	/// Cached callback delegate for Java calls to resolveKeyPath(KeyPath, int, List, KeyPath).
	/// </summary>
	static Delegate? cb_resolveKeyPath_ResolveKeyPath_Lcom_airbnb_lottie_model_KeyPath_ILjava_util_List_Lcom_airbnb_lottie_model_KeyPath__V;
#pragma warning disable 0169
	static Delegate GetResolveKeyPath_Lcom_airbnb_lottie_model_KeyPath_ILjava_util_List_Lcom_airbnb_lottie_model_KeyPath_Handler ()
	{
		if (cb_resolveKeyPath_ResolveKeyPath_Lcom_airbnb_lottie_model_KeyPath_ILjava_util_List_Lcom_airbnb_lottie_model_KeyPath__V is null)
			cb_resolveKeyPath_ResolveKeyPath_Lcom_airbnb_lottie_model_KeyPath_ILjava_util_List_Lcom_airbnb_lottie_model_KeyPath__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLILL_V) n_ResolveKeyPath_Lcom_airbnb_lottie_model_KeyPath_ILjava_util_List_Lcom_airbnb_lottie_model_KeyPath_);
		return cb_resolveKeyPath_ResolveKeyPath_Lcom_airbnb_lottie_model_KeyPath_ILjava_util_List_Lcom_airbnb_lottie_model_KeyPath__V;
	}

	/// <summary>
	/// Java calls this for resolveKeyPath. The int p1 arrives by value. Both KeyPath pointers and
	/// the list are wrapped with DoNotTransfer, and the KeyPath wrappers may be null when Java
	/// passed null.
	/// </summary>
	static void n_ResolveKeyPath_Lcom_airbnb_lottie_model_KeyPath_ILjava_util_List_Lcom_airbnb_lottie_model_KeyPath_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, IntPtr native_p3)
	{
		global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent __this = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Animation.Content.IKeyPathElementContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Airbnb.Lottie.Model.KeyPath? p0 = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.KeyPath> (native_p0, JniHandleOwnership.DoNotTransfer);
		// The Java list is viewed as IList<KeyPath> over the caller's reference without taking
		// ownership.
		IList<global::Com.Airbnb.Lottie.Model.KeyPath> p2 = JavaList<global::Com.Airbnb.Lottie.Model.KeyPath>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Airbnb.Lottie.Model.KeyPath? p3 = global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Model.KeyPath> (native_p3, JniHandleOwnership.DoNotTransfer);
		((global::Com.Airbnb.Lottie.Model.IKeyPathElement) __this).ResolveKeyPath (p0!, p1, p2, p3!);
	}
#pragma warning restore 0169

	/// <summary>
	/// Calls the Java resolveKeyPath. The descriptor lists KeyPath, int (I), List and KeyPath, so
	/// four slots are filled in that order.
	/// </summary>
	public unsafe void ResolveKeyPath (global::Com.Airbnb.Lottie.Model.KeyPath p0, int p1, IList<global::Com.Airbnb.Lottie.Model.KeyPath>? p2, global::Com.Airbnb.Lottie.Model.KeyPath? p3)
	{
		const string __id = "resolveKeyPath.(Lcom/airbnb/lottie/model/KeyPath;ILjava/util/List;Lcom/airbnb/lottie/model/KeyPath;)V";
		// Only the list gets a new local reference; the two KeyPath arguments lend their existing
		// handles.
		IntPtr native_p2 = JavaList<global::Com.Airbnb.Lottie.Model.KeyPath>.ToLocalJniHandle (p2);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// A null p0 or p3 is sent as IntPtr.Zero, which Java sees as null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (native_p2);
			__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			// Dispatched through the KeyPathElement peer members, the interface that declares this
			// method.
			_members_com_airbnb_lottie_model_KeyPathElement.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Releases the one local reference this method created, then keeps p0, p2 and p3
			// reachable until the call has finished.
			JNIEnv.DeleteLocalRef (native_p2);
			GC.KeepAlive (p0);
			GC.KeepAlive (p2);
			GC.KeepAlive (p3);
		}
	}

}
