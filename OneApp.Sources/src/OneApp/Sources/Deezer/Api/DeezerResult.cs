/*
 * Wraps an optional value with an error message. Success means only that the message is null or
 * blank.
 */
using System.Diagnostics.CodeAnalysis;
using OneApp.Sources.Deezer.Entities;

namespace OneApp.Sources.Deezer.Api;

public class DeezerResult<T> where T : class
{
    private DeezerResult(string? errorMessage, T? result)
    {
        IsSuccess = string.IsNullOrWhiteSpace(errorMessage);
        ErrorMessage = errorMessage;
        Data = result;
    }
        
    [MemberNotNullWhen(true, nameof(Data))]
    public bool IsSuccess { get; }

    public T? Data { get; }

    public string? ErrorMessage { get; }
        
    internal static DeezerResult<T> Success(T result) => new(null, result);
        
    /// <summary>
    /// A null value counts as a failure with the message 'No results found'.
    /// </summary>
    internal static DeezerResult<T> FromResult(T? result) =>
        result == null ? new DeezerResult<T>("No results found", null) : new DeezerResult<T>(null, result);
        
    internal static DeezerResult<T> Failure(string errorMessage) => new(errorMessage, null);

    /// <summary>
    /// With a null error response the message becomes '--', which isn't blank, so the result is
    /// still a failure.
    /// </summary>
    internal static DeezerResult<T> Failure(DeezerApiErrorResponse? errorResponse)
    {
        return Failure($"{errorResponse?.Error.Message}-{errorResponse?.Error.Code}-{errorResponse?.Error.Code}");
    }
}
