/*
 * Binds a Java interface whose single method fetches synchronously from one string argument and
 * returns an ILottieFetchResult for the caller to read and close.
 */
using System;
using Android.Runtime;
using Com.Airbnb.Lottie.Utils;
using Java.Interop;

#nullable disable

namespace Com.Airbnb.Lottie.Network
{
    [Register ("com/airbnb/lottie/network/LottieNetworkFetcher", "", "Com.Airbnb.Lottie.Network.ILottieNetworkFetcherInvoker")]
    public partial interface ILottieNetworkFetcher : IJavaObject
    {

        /// <summary>
        /// Nullable annotations are disabled, so neither the argument nor the result is marked
        /// nullable.
        /// </summary>
        [Register ("fetchSync", "(Ljava/lang/String;)Lcom/airbnb/lottie/network/LottieFetchResult;", "GetFetchSync_Ljava_lang_String_Handler:Com.Airbnb.Lottie.Network.ILottieNetworkFetcherInvoker, SyroNex.Lottie.Android")]
        Com.Airbnb.Lottie.Network.ILottieFetchResult FetchSync (string p0);

    }
}
