using System.Text.Json.Serialization;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;

namespace OneApp.Core.Models.Accounts;

/// <summary>
/// Account model kept in sync with the server through Updatable.
/// </summary>
public class Account : Updatable<Account>
{
    /// <summary>
    /// ctor
    /// </summary>
    public Account(string id, string email = null)
    {
        // Collections start empty so a new account never exposes null lists before its first
        // merge.
        ServiceTokens = new Dictionary<ServiceTokenType, string>();
        Profiles = new List<AccountProfile>();
        Id = id;
        Email = email;
    }

    /// <summary>
    /// The account creation date
    /// </summary>
    [JsonPropertyName("Created")]
    public DateTime Created { get; set; }

    /// <summary>
    /// The account id
    /// </summary>
    [JsonPropertyName("Id")]
    public string Id { get; set; }

    /// <summary>
    /// The account email
    /// </summary>
    [JsonPropertyName("Email")]
    public string Email { get; set; }

    /// <summary>
    /// The unconfirmed account email
    /// </summary>
    [JsonPropertyName("UnconfirmedEmail")]
    public string UnconfirmedEmail { get; set; }

    /// <summary>
    /// The address information for the account
    /// </summary>
    [JsonPropertyName("ContactInfo")]
    public ContactInfo ContactInfo { get; set; }

    /// <summary>
    /// The list of Profiles for the account
    /// </summary>
    [JsonPropertyName("Profiles")]
    public List<AccountProfile> Profiles { get; set; }

    /// <summary>
    /// A dictionary of service tokens providing specific information about
    /// the account
    /// </summary>
    [JsonPropertyName("ServiceTokens")]
    public Dictionary<ServiceTokenType, string> ServiceTokens { get; set; }

    /// <summary>
    /// Fills in the contact info's codes the cloud needs: a missing country code becomes the
    /// device's country, else the default; a missing or unsupported language becomes the device's
    /// language when supported, else the default. The country code is kept in upper case (the ISO
    /// region code its readers take), the language code in lower case.
    /// </summary>
    public void AdjustCountryAndLanguageCodes(OneApp.Core.Interfaces.ILanguageProvider languageProvider, string defaultCountryCode, string defaultLanguageCode)
    {
        if (ContactInfo is null)
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(ContactInfo.CountryCode))
        {
            var deviceCountry = languageProvider?.DeviceCountryCode;
            ContactInfo.CountryCode = string.IsNullOrWhiteSpace(deviceCountry) ? defaultCountryCode : deviceCountry;
        }

        if (string.IsNullOrWhiteSpace(ContactInfo.Language) || languageProvider?.IsSupported(ContactInfo.Language) == false)
        {
            var deviceLanguage = languageProvider?.DeviceLanguageCode;
            ContactInfo.Language = !string.IsNullOrWhiteSpace(deviceLanguage) && languageProvider.IsSupported(deviceLanguage)
                ? deviceLanguage
                : defaultLanguageCode;
        }

        ContactInfo.CountryCode = ContactInfo.CountryCode.ToUpperInvariant();
        ContactInfo.Language = ContactInfo.Language.ToLowerInvariant();
    }

    /// <summary>
    /// Equality considers only Id and ContactInfo. Changes to tokens, profiles or email do not make
    /// two accounts unequal.
    /// </summary>
    public override bool Equals(Account other)
    {
        return Equals(other, o => Equals(Id, o.Id) && Equals(ContactInfo, o.ContactInfo));
    }

    /// <summary>
    /// Hashes the same fields that Equals compares, keeping the two consistent.
    /// </summary>
    public override int GetHashCode()
    {
        return GetHashCode(Id, ContactInfo);
    }

    /// <summary>
    /// Overwrites every field from the server copy except Id. Collections are assigned by
    /// reference, so the server object's lists become shared with this account.
    /// </summary>
    protected override void Merge(Account fromServer)
    {
        Created = fromServer.Created;
        ServiceTokens = fromServer.ServiceTokens;
        Email = fromServer.Email;
        Profiles = fromServer.Profiles;
        ContactInfo = fromServer.ContactInfo;
        UnconfirmedEmail = fromServer.UnconfirmedEmail;
    }
}
