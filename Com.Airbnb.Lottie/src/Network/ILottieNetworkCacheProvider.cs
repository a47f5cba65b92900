/*
 * Exposes a Java provider's cache directory to C# as one read-only property, bound through JNI to
 * getCacheDir returning java.io.File, and the value may be null.
 */
using Android.Runtime;
using Com.Airbnb.Lottie.Utils;
using Java.Interop;

namespace Com.Airbnb.Lottie.Network
{
	[Register ("com/airbnb/lottie/network/LottieNetworkCacheProvider", "", "Com.Airbnb.Lottie.Network.ILottieNetworkCacheProviderInvoker")]
	public partial interface ILottieNetworkCacheProvider : IJavaObject
	{
		global::Java.IO.File? CacheDir { [Register ("getCacheDir", "()Ljava/io/File;", "GetGetCacheDirHandler:Com.Airbnb.Lottie.Network.ILottieNetworkCacheProviderInvoker, SyroNex.Lottie.Android")] get; }
	}
}
