using System.Windows.Input;

namespace OneApp.Utilities.Extensions;

public static class CommandExtensions
{
    /// <summary>
    /// Executes the command when it can execute with the parameter. Returns whether it ran.
    /// </summary>
    public static bool TryExecute(this ICommand command, object? parameter = null)
    {
        if (!command.CanExecute(parameter))
        {
            return false;
        }

        command.Execute(parameter);
        return true;
    }
}
