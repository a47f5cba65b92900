/*
 * Holds three strings read from manufacturer data and derives product checks from them.
 */
namespace OneApp.SharedPlatforms.Models;

public class ManufacturerData
{
    /// <summary>
    /// Empty strings instead of nulls let the ToLower checks below run on a default instance.
    /// </summary>
    public ManufacturerData()
    {
        ADTag = string.Empty;
        ProductIdentifier = string.Empty;
        Serial = string.Empty;
    }

    public ManufacturerData(string aDTag, string productIdentifier, string serial)
    {
        ADTag = aDTag;
        ProductIdentifier = productIdentifier;
        Serial = serial;
    }

    public string ADTag { get; }

    public string ProductIdentifier { get; }

    public string Serial { get; }

    /// <summary>
    /// Exact, case-sensitive comparison with "0301".
    /// </summary>
    public bool IsBelreRaProduct => ADTag == "0301";

    /// <summary>
    /// Both sides are lowered before comparing, so "601a" matches "601A".
    /// </summary>
    public bool CanProductPerformEarbudReplacement =>
        ProductIdentifier.ToLower() == "6011".ToLower() || //Earbud
        ProductIdentifier.ToLower() == "6019".ToLower() || //EarbudL
        ProductIdentifier.ToLower() == "601A".ToLower() || //EarbudR
        ProductIdentifier.ToLower() == "601B".ToLower() || //HookableL
        ProductIdentifier.ToLower() == "7005".ToLower(); //Telvero Portal
}
