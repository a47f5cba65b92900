/*
 * Records when offsets below the current one were seen. It throws
 * OtaFailedTooManyNegativeOffsetsException once three of them fall within five seconds of the
 * latest.
 */
using OneApp.Utilities.Exceptions;

namespace OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;

public class NegativeOffsetCounter
{
    private readonly List<DateTime> _negativeOffsetTimestamps = [];
    private static readonly TimeSpan NegativeOffsetWindow = TimeSpan.FromSeconds(5);

    public void RecordNegativeOffset()
    {
        var now = DateTime.UtcNow;
        _negativeOffsetTimestamps.Add(now);

        // Remove timestamps that are outside the window
        _negativeOffsetTimestamps.RemoveAll(t => now - t > NegativeOffsetWindow);
        // Example: hits at 0 s, 2 s and 4 s leave three entries and throw; hits at 0 s, 6 s and 8
        // s leave two after pruning.
        if (_negativeOffsetTimestamps.Count == 3)
        {
            throw new OtaFailedTooManyNegativeOffsetsException("Too many negative offsets");
        }
    }
}
