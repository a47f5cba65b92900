/*
 * Exception carrying an optional ErrorMessageBlock that can be attached after construction; it
 * stays null unless it is set.
 */
using OneApp.Core.Models.Messaging;

namespace OneApp.Core.Models.Exceptions;

public class SetupTaskException : Exception
{
    public SetupTaskException(string message) : base(message)
    {
    }

    public SetupTaskException(string message, Exception inner) : base(message, inner)
    {
    }

    public ErrorMessageBlock? ErrorMessage { get; set; }
}
