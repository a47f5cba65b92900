/*
 * Data holder for an account access entry: a PIN with its own expiry, an overall expiry, an
 * optional last login time and a purpose.
 */
namespace OneApp.Core.Models.Accounts;

public class AccountAccess
{
    public string Label { get; set; }

    public string PinCode { get; set; }

    public DateTime PinCodeValidTo { get; set; }

    public DateTime ValidTo { get; set; }

    public DateTime? LastUsedForLogin { get; set; }

    public AccountAccessPurpose Purpose { get; set; }
}
