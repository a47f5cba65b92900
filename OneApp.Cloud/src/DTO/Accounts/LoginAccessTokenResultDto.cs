namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The token an installer receives when signing in with an account-control pin code.
/// </summary>
public class LoginAccessTokenResultDto
{
    public string AccessToken { get; set; }

    public string ExpiresTime { get; set; }

    public string SessionCreatedAt { get; set; }
}
