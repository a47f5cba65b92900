using OneApp.Core.Models.Messaging;

namespace OneApp.Utilities.Exceptions;

/// <summary>
/// The product's Wi-Fi list could not be read; carries the message setup shows for it.
/// </summary>
public class WifiListNotRetrievedException : Exception
{
    public WifiListNotRetrievedException(string message, Exception innerException, ErrorMessageBlock errorMessage)
        : base(message, innerException)
    {
        ErrorMessage = errorMessage;
    }

    public ErrorMessageBlock ErrorMessage { get; }
}
