namespace OneApp.Core.Models.Accounts;

/// <summary>
/// Access token and timing data for a signed-in session.
/// </summary>
public class LoginAccessToken
{
    /// <summary>
    /// The encoded access token to be sent with data requests
    /// </summary>
    public string AccessToken { get; set; }

    /// <summary>
    /// The time the access token is valid to (UTC time)
    /// </summary>
    public string ExpiresTime { get; set; }

    /// <summary>
    /// Date and time when the session was created
    /// </summary>
    public string SessionCreatedAt { get; set; }
}
