/*
 * Holds whether support-access consent is given, when it ends and how long it lasts.
 */
using System;

namespace OneApp.Core.Models.Support;

public class AccountConsent
{
    public bool HasConsent { get; set; }
    public DateTime EndOfConsent { get; set; }
    public int ConsentPeriodInHours { get; set; }

    /// <summary>
    /// Integer division rounds down: 72 hours gives 3 days and 23 gives 0. Zero or negative hours
    /// fall back to 3.
    /// </summary>
    public int ConsentPeriodInDays => ConsentPeriodInHours <= 0 ? 3 : ConsentPeriodInHours / 24;

    public static AccountConsent CreateDefault() => new AccountConsent { ConsentPeriodInHours = 72 };
}
