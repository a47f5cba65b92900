/*
 * Holds a single settable email address.
 */
namespace OneApp.Core.Models.Accounts;

public class ForgotEmail
{
    public string Email { get; set; }
}
