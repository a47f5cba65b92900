using System.Text.RegularExpressions;

namespace OneApp.Core.Models.Product;

/// <summary>
/// Finds a product's serial number in a name it advertises, e.g. the Bluetooth name of a
/// connected-audio product or a setup hotspot ("...-12345678..."). A serial number is a run of
/// exactly eight digits.
/// </summary>
public static class SerialExtractor
{
    private static readonly Regex _serialNumber = new Regex(@"(?<!\d)\d{8}(?!\d)", RegexOptions.Compiled);

    /// <summary>
    /// The first serial number in the name, or null when it holds none.
    /// </summary>
    public static string? GetSerialNumberFrom(string? name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        Match match = _serialNumber.Match(name);
        return match.Success ? match.Value : null;
    }

    public static bool ContainsSerialNumber(string? name) => GetSerialNumberFrom(name) != null;
}
