/*
 * Exposes the Java static fields of com/airbnb/lottie/LottieProperty to C# as read-only static
 * properties on the ILottieProperty interface. Every getter takes the same path: it asks the
 * shared _members lookup for one field by a "NAME.descriptor" string and gets back a JNI local
 * reference. It then passes the handle to Java.Lang.Object.GetObject, or to
 * JavaArray.FromJniHandle for the one array field, which wraps it in a managed peer of the
 * matching Java or Android type. Nothing is cached, so each read crosses JNI again. Java objects
 * that implement the interface reach C# through ILottiePropertyInvoker.
 */
using Com.Airbnb.Lottie;

namespace Com.Airbnb.Lottie {
	/// <summary>
	/// Maps this interface to the Java type com/airbnb/lottie/LottieProperty; the third argument
	/// names the invoker class the runtime uses when a Java object must appear as ILottieProperty,
	/// so renaming ILottiePropertyInvoker means changing this string too.
	/// </summary>
	[global::Android.Runtime.Register ("com/airbnb/lottie/LottieProperty", "", "Com.Airbnb.Lottie.ILottiePropertyInvoker")]
	public interface ILottieProperty : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// One JNI member lookup shared by every getter below; the final true tells XAPeerMembers
		/// the Java type is an interface. Being static, it exists once for the type rather than per
		/// object.
		/// </summary>
		private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/airbnb/lottie/LottieProperty", typeof (ILottieProperty), true);

		/// <summary>
		/// The Register name here is metadata naming the Java field; at run time the field is
		/// chosen only by the string passed to GetObjectValue in the getter, so the two must be
		/// changed together.
		/// </summary>
		[global::Android.Runtime.Register ("BLUR_RADIUS")]
		public static global::Java.Lang.Float BlurRadius {
			// Reads the Java field on every access, so two reads cost two JNI lookups; callers
			// that use the value repeatedly can keep the result in a local.
			get {
				// The lookup string is the field name, a dot, then the JNI type descriptor: in
				// "BLUR_RADIUS.Ljava/lang/Float;" the name is BLUR_RADIUS and Ljava/lang/Float; is
				// L, the slash-separated class name, and a semicolon. If the descriptor does not
				// match the Java field's declared type, JNI raises NoSuchFieldError.
				// TransferLocalRef gives the local reference to the new wrapper, which takes
				// ownership of it, so local references do not pile up across reads.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("BLUR_RADIUS.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// Integer-typed fields such as this one come back as a boxed java.lang.Integer wrapper,
		/// not a C# int; call IntValue() on the result to get the number.
		/// </summary>
		[global::Android.Runtime.Register ("COLOR")]
		public static global::Java.Lang.Integer Color {
			get {
				// Because the lookup is driven only by this string, changing the C# return type
				// alone would not change which Java field type is requested; the descriptor and
				// the GetObject type argument have to move in step.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(_members.StaticFields.GetObjectValue ("COLOR.Ljava/lang/Integer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// The global:: prefix on the type keeps Android.Graphics.ColorFilter from resolving to
		/// this property, which has the same simple name inside the interface.
		/// </summary>
		[global::Android.Runtime.Register ("COLOR_FILTER")]
		public static global::Android.Graphics.ColorFilter ColorFilter {
			get {
				// Object-typed fields use the descriptor of an Android framework class, here
				// Landroid/graphics/ColorFilter;, and GetObject hands back the existing managed
				// binding type for that class.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.ColorFilter>(_members.StaticFields.GetObjectValue ("COLOR_FILTER.Landroid/graphics/ColorFilter;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("CORNER_RADIUS")]
		public static global::Java.Lang.Float CornerRadius {
			get {
				// Float-typed fields come back as a boxed java.lang.Float; FloatValue() yields the
				// plain float.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("CORNER_RADIUS.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// This getter and the DROP_SHADOW_* getters after it differ only in field name and boxed
		/// type: the color is an Integer, while direction, distance, opacity and radius are Floats.
		/// </summary>
		[global::Android.Runtime.Register ("DROP_SHADOW_COLOR")]
		public static global::Java.Lang.Integer DropShadowColor {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(_members.StaticFields.GetObjectValue ("DROP_SHADOW_COLOR.Ljava/lang/Integer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("DROP_SHADOW_DIRECTION")]
		public static global::Java.Lang.Float DropShadowDirection {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("DROP_SHADOW_DIRECTION.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("DROP_SHADOW_DISTANCE")]
		public static global::Java.Lang.Float DropShadowDistance {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("DROP_SHADOW_DISTANCE.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("DROP_SHADOW_OPACITY")]
		public static global::Java.Lang.Float DropShadowOpacity {
			get {
				// Opacity-named fields do not share one type: this one, TRANSFORM_START_OPACITY
				// and TRANSFORM_END_OPACITY use Ljava/lang/Float;, while OPACITY and
				// TRANSFORM_OPACITY use Ljava/lang/Integer;, so each must be unboxed through its
				// own wrapper type.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("DROP_SHADOW_OPACITY.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("DROP_SHADOW_RADIUS")]
		public static global::Java.Lang.Float DropShadowRadius {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("DROP_SHADOW_RADIUS.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("ELLIPSE_SIZE")]
		public static global::Android.Graphics.PointF EllipseSize {
			get {
				// PointF fields arrive as Android.Graphics.PointF wrappers around the Java object;
				// X and Y are read through that wrapper.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF>(_members.StaticFields.GetObjectValue ("ELLIPSE_SIZE.Landroid/graphics/PointF;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// The only array-typed field in this interface, so it takes a different conversion path
		/// from every other getter.
		/// </summary>
		[global::Android.Runtime.Register ("GRADIENT_COLOR")]
		public static global::System.Collections.Generic.IList<global::Java.Lang.Integer> GradientColor {
			get {
				// The leading [ in [Ljava/lang/Integer; marks one array dimension of Integer
				// objects, so the handle goes to JavaArray<Integer>.FromJniHandle, which returns
				// an IList<Integer> instead of one wrapped object.
				return global::Android.Runtime.JavaArray<global::Java.Lang.Integer>.FromJniHandle (_members.StaticFields.GetObjectValue ("GRADIENT_COLOR.[Ljava/lang/Integer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("IMAGE")]
		public static global::Android.Graphics.Bitmap Image {
			get {
				// Bitmap fields are wrapped as Android.Graphics.Bitmap through the same GetObject
				// path as the other object types.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.StaticFields.GetObjectValue ("IMAGE.Landroid/graphics/Bitmap;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("OPACITY")]
		public static global::Java.Lang.Integer Opacity {
			get {
				// Integer-typed, like COLOR and STROKE_COLOR, unlike the Float drop-shadow
				// opacity.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(_members.StaticFields.GetObjectValue ("OPACITY.Ljava/lang/Integer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// global:: on Android.Graphics.Path is needed because inside this interface the simple
		/// name Path would resolve to this property.
		/// </summary>
		[global::Android.Runtime.Register ("PATH")]
		public static global::Android.Graphics.Path Path {
			get {
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Path>(_members.StaticFields.GetObjectValue ("PATH.Landroid/graphics/Path;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// The six POLYSTAR_* getters all use Ljava/lang/Float;, including POLYSTAR_POINTS, so that
		/// value is also read as a boxed Float and may hold a fractional number.
		/// </summary>
		[global::Android.Runtime.Register ("POLYSTAR_INNER_RADIUS")]
		public static global::Java.Lang.Float PolystarInnerRadius {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("POLYSTAR_INNER_RADIUS.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("POLYSTAR_INNER_ROUNDEDNESS")]
		public static global::Java.Lang.Float PolystarInnerRoundedness {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("POLYSTAR_INNER_ROUNDEDNESS.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("POLYSTAR_OUTER_RADIUS")]
		public static global::Java.Lang.Float PolystarOuterRadius {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("POLYSTAR_OUTER_RADIUS.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("POLYSTAR_OUTER_ROUNDEDNESS")]
		public static global::Java.Lang.Float PolystarOuterRoundedness {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("POLYSTAR_OUTER_ROUNDEDNESS.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("POLYSTAR_POINTS")]
		public static global::Java.Lang.Float PolystarPoints {
			get {
				// Float, not Integer: unbox with FloatValue(), and round it yourself if a whole
				// number is needed.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("POLYSTAR_POINTS.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("POLYSTAR_ROTATION")]
		public static global::Java.Lang.Float PolystarRotation {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("POLYSTAR_ROTATION.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("POSITION")]
		public static global::Android.Graphics.PointF Position {
			get {
				// POSITION and TRANSFORM_POSITION are separate Java fields with separate lookups,
				// so the value of one cannot stand in for the other.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF>(_members.StaticFields.GetObjectValue ("POSITION.Landroid/graphics/PointF;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("RECTANGLE_SIZE")]
		public static global::Android.Graphics.PointF RectangleSize {
			get {
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF>(_members.StaticFields.GetObjectValue ("RECTANGLE_SIZE.Landroid/graphics/PointF;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// Typed Float like REPEATER_OFFSET below, not Integer, so it too is unboxed with
		/// FloatValue().
		/// </summary>
		[global::Android.Runtime.Register ("REPEATER_COPIES")]
		public static global::Java.Lang.Float RepeaterCopies {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("REPEATER_COPIES.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("REPEATER_OFFSET")]
		public static global::Java.Lang.Float RepeaterOffset {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("REPEATER_OFFSET.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("STROKE_COLOR")]
		public static global::Java.Lang.Integer StrokeColor {
			get {
				// Integer-typed like COLOR, while STROKE_WIDTH just below is a Float.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(_members.StaticFields.GetObjectValue ("STROKE_COLOR.Ljava/lang/Integer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("STROKE_WIDTH")]
		public static global::Java.Lang.Float StrokeWidth {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("STROKE_WIDTH.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// The descriptor names the java/lang/CharSequence interface rather than String, so
		/// GetObject is asked for ICharSequence.
		/// </summary>
		[global::Android.Runtime.Register ("TEXT")]
		public static global::Java.Lang.ICharSequence Text {
			get {
				// To get a .NET string from the result, call ToString() on it, which goes through
				// the Java toString of the wrapped object.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence>(_members.StaticFields.GetObjectValue ("TEXT.Ljava/lang/CharSequence;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TEXT_SIZE")]
		public static global::Java.Lang.Float TextSize {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TEXT_SIZE.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TEXT_TRACKING")]
		public static global::Java.Lang.Float TextTracking {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TEXT_TRACKING.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TIME_REMAP")]
		public static global::Java.Lang.Float TimeRemap {
			get {
				// Float-typed; read through FloatValue() like the other Float fields.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TIME_REMAP.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TRANSFORM_ANCHOR_POINT")]
		public static global::Android.Graphics.PointF TransformAnchorPoint {
			get {
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF>(_members.StaticFields.GetObjectValue ("TRANSFORM_ANCHOR_POINT.Landroid/graphics/PointF;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TRANSFORM_END_OPACITY")]
		public static global::Java.Lang.Float TransformEndOpacity {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TRANSFORM_END_OPACITY.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TRANSFORM_OPACITY")]
		public static global::Java.Lang.Integer TransformOpacity {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(_members.StaticFields.GetObjectValue ("TRANSFORM_OPACITY.Ljava/lang/Integer;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// Besides this PointF field, TRANSFORM_POSITION_X and TRANSFORM_POSITION_Y below are
		/// separate Float fields with their own lookups.
		/// </summary>
		[global::Android.Runtime.Register ("TRANSFORM_POSITION")]
		public static global::Android.Graphics.PointF TransformPosition {
			get {
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF>(_members.StaticFields.GetObjectValue ("TRANSFORM_POSITION.Landroid/graphics/PointF;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TRANSFORM_POSITION_X")]
		public static global::Java.Lang.Float TransformPositionX {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TRANSFORM_POSITION_X.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TRANSFORM_POSITION_Y")]
		public static global::Java.Lang.Float TransformPositionY {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TRANSFORM_POSITION_Y.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TRANSFORM_ROTATION")]
		public static global::Java.Lang.Float TransformRotation {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TRANSFORM_ROTATION.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// The only field whose type comes from the Lottie library rather than java.lang or
		/// android.graphics.
		/// </summary>
		[global::Android.Runtime.Register ("TRANSFORM_SCALE")]
		public static global::Com.Airbnb.Lottie.Value.ScaleXY TransformScale {
			get {
				// The descriptor Lcom/airbnb/lottie/value/ScaleXY; makes GetObject wrap the object
				// in the ScaleXY binding type from Com.Airbnb.Lottie.Value.
				return global::Java.Lang.Object.GetObject<global::Com.Airbnb.Lottie.Value.ScaleXY>(_members.StaticFields.GetObjectValue ("TRANSFORM_SCALE.Lcom/airbnb/lottie/value/ScaleXY;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TRANSFORM_SKEW")]
		public static global::Java.Lang.Float TransformSkew {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TRANSFORM_SKEW.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// TRANSFORM_SKEW and TRANSFORM_SKEW_ANGLE are two distinct Float fields, each read only by
		/// its own lookup string.
		/// </summary>
		[global::Android.Runtime.Register ("TRANSFORM_SKEW_ANGLE")]
		public static global::Java.Lang.Float TransformSkewAngle {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TRANSFORM_SKEW_ANGLE.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		[global::Android.Runtime.Register ("TRANSFORM_START_OPACITY")]
		public static global::Java.Lang.Float TransformStartOpacity {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(_members.StaticFields.GetObjectValue ("TRANSFORM_START_OPACITY.Ljava/lang/Float;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}


		/// <summary>
		/// global:: again keeps Android.Graphics.Typeface from being read as this property, which
		/// has the same simple name.
		/// </summary>
		[global::Android.Runtime.Register ("TYPEFACE")]
		public static global::Android.Graphics.Typeface Typeface {
			get {
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface>(_members.StaticFields.GetObjectValue ("TYPEFACE.Landroid/graphics/Typeface;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
