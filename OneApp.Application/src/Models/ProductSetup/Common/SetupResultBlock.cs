/*
 * Holds the result of a setup step as either data or an error message. Instances come only from
 * the Success and Failure factories, because the constructor is private.
 */
using OneApp.Core.Models.Messaging;

namespace OneApp.Application.Models.ProductSetup.Common;

public class SetupResultBlock<T>
{
    private SetupResultBlock(T? data, ErrorMessageBlock? errorMessage)
    {
        Data = data;
        ErrorMessage = errorMessage;
    }

    /// <summary>
    /// Success depends only on the error being absent, so Success(default) still counts as
    /// successful even though it carries no data.
    /// </summary>
    public bool IsSuccessful => ErrorMessage == null;
    public T? Data { get; }
    public ErrorMessageBlock? ErrorMessage { get; }

    public static SetupResultBlock<T> Success(T data)
    {
        return new SetupResultBlock<T>(data, null);
    }

    public static SetupResultBlock<T> Failure(ErrorMessageBlock errorMessage)
    {
        ErrorMessageBlock? errorMessageBlock = errorMessage;
        // Data stays at default on failure, so callers should read Data only after IsSuccessful is
        // true.
        return new SetupResultBlock<T>(default, errorMessageBlock);
    }
}
