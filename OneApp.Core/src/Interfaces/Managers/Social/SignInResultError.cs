namespace OneApp.Core.Interfaces.Managers.Social;

/// <summary>
/// Why a sign-in with an outside provider failed, as a message for the user.
/// </summary>
public class SignInResultError
{
    private SignInResultError(string errorMessage)
    {
        ErrorMessage = errorMessage;
    }

    public string ErrorMessage { get; }

    public static SignInResultError CreateError(string errorMessage) => new(errorMessage);
}
