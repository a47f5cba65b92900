/*
 * Holds a PIN, an access token and session times, all as strings.
 */
namespace OneApp.Core.Models.Accounts;

public class Impersonator
{
    public string PinCode { get; set; }

    public string AccessToken { get; set; }

    public string ExpirationTime { get; set; }

    public string SessionCreatedAt { get; set; }
}
