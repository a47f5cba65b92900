namespace OneApp.Mozart;

/// <summary>
/// Represents a response from the Mozart API
/// </summary>
/// <typeparam name="T">The type of the response</typeparam>
public class MozartResponse<T>
{
    /// <summary>
    /// Creates a successful MozartResponse
    /// </summary>
    internal MozartResponse(T result) => Result = result;

    /// <summary>
    /// Creates an unsuccessful MozartResponse
    /// </summary>
    internal MozartResponse(MozartResponseError responseError) => ResponseError = responseError;

    /// <summary>
    /// The details about the error if an error occurred while reaching the product
    /// </summary>
    public MozartResponseError ResponseError { get; private set; }

    /// <summary>
    /// Determines if the response is successful
    /// </summary>
    public bool IsSuccessful => ResponseError == null;

    /// <summary>
    /// The result of the response
    /// </summary>
    public T Result { get; private set; }
}
