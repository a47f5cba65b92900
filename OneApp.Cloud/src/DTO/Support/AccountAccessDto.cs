using System;
using OneApp.Core.Models.Accounts;

namespace OneApp.Cloud.DTO.Support;

/// <summary>
/// An access code given to a third party, and how long it is valid.
/// </summary>
public class AccountAccessDto
{
    public string Label { get; set; }

    public string PinCode { get; set; }

    public DateTime PinCodeValidTo { get; set; }

    public DateTime ValidTo { get; set; }

    public DateTime? LastUsedForLogin { get; set; }

    public AccountAccessPurpose Purpose { get; set; }
}
