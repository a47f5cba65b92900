/*
 * An inclusive integer serial range with string and integer membership tests; a string that
 * int.TryParse rejects is never within range.
 */
using OneApp.Logging;

namespace OneApp.Application.SoftwareUpdate.ProductErrorHandling;
public class SerialRange
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SerialRange");

    public SerialRange(int minSerial, int maxSerial)
    {
        // Reversed bounds are logged but still stored, and such a range matches no serial, because
        // no value is both at least the minimum and at most the maximum.
        if (maxSerial < minSerial)
        {
            _logger.Error("minSerial cannot be less than maxSerial");
        }
        MinSerial = minSerial;
        MaxSerial = maxSerial;
    }

    public int MinSerial { get; }

    public int MaxSerial { get; }

    public bool IsWithinRange(string serial)
    {
        if (int.TryParse(serial, out var serialInt))
        {
            return IsWithinRange(serialInt);
        }
        _logger.Debug(() => "Serial cannot be parsed as an integer");
        return false;
    }

    public bool IsWithinRange(int serial)
    {
        // Both bounds are inclusive, e.g. for 36284504–36284584, 36284584 is inside and 36284585
        // is not.
        if (serial >= MinSerial)
        {
            return serial <= MaxSerial;
        }
        return false;
    }
}
