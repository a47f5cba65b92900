/*
 * Registration result with a user id; IsActivationRequired is nullable, so absent differs from
 * false.
 */
namespace OneApp.Core.Models.Accounts;

public class RegistrationResponse
{
    public string UserId { get; set; }
    public bool? IsActivationRequired { get; set; }
}
