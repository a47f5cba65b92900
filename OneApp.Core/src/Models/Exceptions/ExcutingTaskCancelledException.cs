/*
 * Subclass of SetupTaskException, so a handler that catches the base type also catches this one
 * and can read its ErrorMessage.
 */
namespace OneApp.Core.Models.Exceptions;

public class ExcutingTaskCancelledException : SetupTaskException
{
    public ExcutingTaskCancelledException(string message) : base(message)
    {
    }

    public ExcutingTaskCancelledException(string message, Exception inner) : base(message, inner)
    {
    }
}
