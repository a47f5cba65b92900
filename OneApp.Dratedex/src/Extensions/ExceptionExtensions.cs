/*
 * Turns any exception into a BnrException tied to the requested URI. Existing BnrExceptions pass
 * through unchanged, no-network failures get NoNetwork, and all others become UnknownError with
 * the original kept as the inner exception.
 */
using System;
using OneApp.Utilities.Extensions;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	using Api.Core;

	internal static class ExceptionExtensions
	{
		public static BnrException ConvertToBnrException(this Exception exception, Uri requestedUri)
		{
			if (exception is BnrException converted)
				return converted;

			if (exception.IsNoNetworkException())
				return new BnrException(BnrErrorCode.NoNetwork, requestedUri, false, "No network available", exception);

			return new BnrException(BnrErrorCode.UnknownError, requestedUri, false, exception.Message, exception);
		}
    }
}
