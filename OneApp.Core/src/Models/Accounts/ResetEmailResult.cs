/*
 * Pairs an email address with whether a reset email was sent.
 */
namespace OneApp.Core.Models.Accounts;

public class ResetEmailResult
{
    public string Email { get; set; }

    public bool EmailSent { get; set; }
}
