using OneApp.Core.Models.Exceptions;

namespace OneApp.Utilities.Extensions;

public static class SetupExtensions
{
    /// <summary>
    /// Returns the parameter, or throws a <see cref="SetupTaskException"/> naming it when null, so
    /// the setup conductor ends the setup task with its error handling.
    /// </summary>
    public static T ThrowSetupExceptionIfParameterIsNull<T>(this T parameter, string parameterName, string message)
    {
        if (parameter is null)
        {
            throw new SetupTaskException($"{message} ({parameterName})");
        }

        return parameter;
    }
}
