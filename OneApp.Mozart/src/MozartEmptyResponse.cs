namespace OneApp.Mozart;

/// <summary>
/// Empty response for Mozart protocol.
/// </summary>
internal class MozartEmptyResponse
{
    /// <summary>
    /// Creates a successful MozartEmptyResponse
    /// </summary>
    internal MozartEmptyResponse() { }

    /// <summary>
    /// Creates an unsuccessful MozartEmptyResponse
    /// </summary>
    internal MozartEmptyResponse(MozartResponseError responseError) => ResponseError = responseError;

    /// <summary>
    /// The details about the error if an error occurred while reaching the product
    /// </summary>
    public MozartResponseError ResponseError { get; private set; }

    /// <summary>
    /// Determines if the response is successful
    /// </summary>
    public bool IsSuccessful => ResponseError == null;
}
