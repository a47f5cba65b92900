using System;

namespace OneApp.Mozart;

/// <summary>
/// Represents an exception when using Mozart.MozartApi.
/// "IncorrectProduct" is set to True if the product has been reached, but is the wrong product.
/// </summary>
/// <param name="responseError">The Mozart.MozartResponseError</param>
/// <param name="incorrectProductReached">Whether the product reached was the correct product or not</param>
internal class MozartException(
    MozartResponseError responseError,
    bool incorrectProductReached
    ) : Exception
{
    /// <summary>
    /// Determines whether the correct product was reached or if another product with a similar IP address was reached instead
    /// </summary>
    public bool IncorrectProductReached { get; } = incorrectProductReached;

    /// <summary>
    /// The error received from the BelsaBex HTTP request.
    /// </summary>
    public MozartResponseError ResponseError { get; } = responseError;
}
