using System;

namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The account's identity as the cloud keeps it.
/// </summary>
public class AccountDto
{
    public DateTime Created { get; set; }

    public string Email { get; set; }

    public string Id { get; set; }
}
