/*
 * Signal strengths 0 to 3; Med aliases Medium and Full aliases Strong.
 */
namespace OneApp.Core.Models.ProductSetup;

public enum SignalStrength
{
    Unknown,
    Weak,
    Medium,
    Strong,
    Med = Medium,
    Full = Strong
}
