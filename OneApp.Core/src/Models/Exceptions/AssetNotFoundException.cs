/*
 * Exception type that adds no members of its own and offers empty, message-only and
 * message-with-inner-exception constructors.
 */
namespace OneApp.Core.Models.Exceptions;

public class AssetNotFoundException : Exception
{
    public AssetNotFoundException()
    {
    }

    public AssetNotFoundException(string message)
        : base(message)
    {
    }

    public AssetNotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
