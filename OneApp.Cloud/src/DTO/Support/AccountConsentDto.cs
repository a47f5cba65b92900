/*
 * Consent state with an end time and a period in hours, plus a day count derived from that period.
 */
using System;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Support;

public class AccountConsentDto
{
    [JsonPropertyName("hasConsent")]
    public bool HasConsent { get; set; }

    [JsonPropertyName("endOfConsent")]
    public DateTime EndOfConsent { get; set; }

    [JsonPropertyName("consentPeriodInHours")]
    public int ConsentPeriodInHours { get; set; }

    /// <summary>
    /// JsonIgnore keeps this off the wire. Integer division maps 72 hours to 3 and 36 to 1, and
    /// zero or negative falls back to 3.
    /// </summary>
    [JsonIgnore]
    public int ConsentPeriodInDays => ConsentPeriodInHours <= 0 ? 3 : ConsentPeriodInHours / 24;

    /// <summary>
    /// Gives HasConsent false, a default EndOfConsent, and 72 hours, so the day count reads 3.
    /// </summary>
    public static AccountConsentDto CreateDefault() => new AccountConsentDto
    {
        ConsentPeriodInHours = 72
    };
}
