/*
 * Binds a Java fetch-result interface so C# code can read a response's content type, body stream,
 * error text and success flag through one JNI-registered object.
 */
using System;
using Android.Runtime;
using Com.Airbnb.Lottie.Utils;
using Java.Interop;

namespace Com.Airbnb.Lottie.Network
{
	[Register ("com/airbnb/lottie/network/LottieFetchResult", "", "Com.Airbnb.Lottie.Network.ILottieFetchResultInvoker")]
	public partial interface ILottieFetchResult : global::Java.IO.ICloseable, IJavaObject
	{

		[Register ("contentType", "()Ljava/lang/String;", "GetContentTypeHandler:Com.Airbnb.Lottie.Network.ILottieFetchResultInvoker, SyroNex.Lottie.Android")]
		string? ContentType();

		/// <summary>
		/// The Java InputStream is exposed as a System.IO.Stream, and because the interface extends
		/// ICloseable, the result should be closed after the body is read.
		/// </summary>
		[Register ("bodyByteStream", "()Ljava/io/InputStream;", "GetBodyByteStreamHandler:Com.Airbnb.Lottie.Network.ILottieFetchResultInvoker, SyroNex.Lottie.Android")]
		System.IO.Stream? BodyByteStream();

		[Register ("error", "()Ljava/lang/String;", "GetErrorHandler:Com.Airbnb.Lottie.Network.ILottieFetchResultInvoker, SyroNex.Lottie.Android")]
		string? Error();

		/// <summary>
		/// The JNI signature ()Z marks a boolean getter, which appears in C# as a read-only
		/// property.
		/// </summary>
		bool IsSuccessful { [Register ("isSuccessful", "()Z", "GetIsSuccessfulHandler:Com.Airbnb.Lottie.Network.ILottieFetchResultInvoker, SyroNex.Lottie.Android")] get; }
	}
}
