/*
 * Binds a generic Java callback interface to C#. The Java type parameter T is kept only as
 * metadata, so values cross the boundary as Java.Lang.Object.
 */
using System;
using Android.Runtime;
using Com.Airbnb.Lottie.Utils;
using Java.Interop;

namespace Com.Airbnb.Lottie.Value
{
    [Register ("com/airbnb/lottie/value/SimpleLottieValueCallback", "", "Com.Airbnb.Lottie.Value.ISimpleLottieValueCallbackInvoker")]
    [global::Java.Interop.JavaTypeParameters (new [] {"T"})]
    public partial interface ISimpleLottieValueCallback : IJavaObject
    {

        // Takes the current frame info and returns a plain Java object, which callers must cast to
        // the type they expect.
        [Register ("getValue", "(Lcom/airbnb/lottie/value/LottieFrameInfo;)Ljava/lang/Object;", "GetGetValue_Lcom_airbnb_lottie_value_LottieFrameInfo_Handler:Com.Airbnb.Lottie.Value.ISimpleLottieValueCallbackInvoker, SyroNex.Lottie.Android")]
        Java.Lang.Object GetValue (LottieFrameInfo p0);
    }
}
