namespace OneApp.Cloud.Models.Auth;

/// <summary>
/// The error and its description from a refused token request.
/// </summary>
public class TokenResponseError
{
    public string Error { get; set; }

    public string ErrorDescription { get; set; }
}
