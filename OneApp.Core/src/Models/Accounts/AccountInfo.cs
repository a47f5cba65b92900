/*
 * Plain data holder for an account's creation time, id and email.
 */
namespace OneApp.Core.Models.Accounts;

public class AccountInfo
{
    public DateTime Created { get; set; }

    public string Id { get; set; }

    public string Email { get; set; }
}
