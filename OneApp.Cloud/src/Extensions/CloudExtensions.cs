/*
 * Copies the status fields of a repository response (error code and message, forbidden, not-found
 * and success flags) into a CloudResponse. One overload puts in data the caller has already
 * converted, and the other passes the data through unchanged. A small null-test helper is also
 * provided.
 */
using OneApp.Cloud.Models.Base;

namespace OneApp.Cloud.Extensions;

internal static class CloudExtensions
{
    /// <summary>
    /// The caller converts the payload itself and passes it in as ConvertedData; the response's own
    /// GetT data is not copied.
    /// </summary>
    internal static CloudResponse<ReturnT> ToCloudResponse<ReturnT, GetT>(this RalvinexCloudRepositoryResponse<GetT> response, ReturnT ConvertedData)
    {
        return new CloudResponse<ReturnT>
        {
            Data = ConvertedData,
            ErrorCode = response.ErrorCode,
            ErrorMessage = response.ErrorMessage,
            IsForbidden = response.IsForbidden,
            IsNotFound = response.IsNotFound,
            IsSuccess = response.IsSuccess
        };
    }

    internal static CloudResponse<T> ToCloudResponse<T>(this RalvinexCloudRepositoryResponse<T> response)
    {
        return new CloudResponse<T>
        {
            Data = response.Data,
            ErrorCode = response.ErrorCode,
            ErrorMessage = response.ErrorMessage,
            IsForbidden = response.IsForbidden,
            IsNotFound = response.IsNotFound,
            IsSuccess = response.IsSuccess
        };
    }

    /// <summary>
    /// The class constraint lets this be used as a method group, for example in a Where filter over
    /// reference types.
    /// </summary>
    internal static bool IsNotNull<T>(this T? value) where T : class
    {
        return value != null;
    }
}
