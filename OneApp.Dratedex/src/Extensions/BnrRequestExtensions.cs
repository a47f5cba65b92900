/*
 * Wraps one BnrRequest execution as an observable. Each subscription runs the request once, emits
 * the body on success and reports the failure as an error otherwise.
 */
using System;
using System.Reactive.Linq;
using OneApp.Dratedex.Api.Core;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	internal static class BnrRequestExtensions
	{
		internal static IObservable<T> ToObservable<T>(this BnrRequest<T> request) where T : IBnrObject
		{
			return Observable.Create<T>
				(async observer =>
					{
						try
						{
							BnrResponse<T> response = await request.ExecuteAsync();
							if (response.IsSuccessful)
							{
								T responseBody = response.Body();
								observer.OnNext(responseBody);
							}
							else
							{
								// Uses the exception already carried by the error, or else one
								// built from the error itself.
								observer.OnError(response.Error.BnrException ?? response.Error.AsBnrException());
							}
						}
						catch (Exception e)
						{
							observer.OnError(e);
						}
						observer.OnCompleted();
					});
		}
	}
}
