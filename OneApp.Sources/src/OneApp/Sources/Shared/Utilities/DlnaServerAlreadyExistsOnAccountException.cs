/*
 * Exception type with a message-only constructor and one that also wraps an inner exception, named
 * for a DLNA server already on the account.
 */
namespace OneApp.Sources.Shared.Utilities;

public class DlnaServerAlreadyExistsOnAccountException : Exception
{
    public DlnaServerAlreadyExistsOnAccountException(string message) : base(message)
    {
    }

    public DlnaServerAlreadyExistsOnAccountException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
