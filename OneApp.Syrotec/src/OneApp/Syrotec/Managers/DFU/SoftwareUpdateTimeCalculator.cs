namespace OneApp.Syrotec.Managers.DFU;

/// <summary>
/// Works out progress and remaining time of a firmware transfer from the bytes sent so far and the
/// transfer speed seen in the observations added during the transfer.
/// </summary>
public class SoftwareUpdateTimeCalculator
{
    private long _observedBytes;
    private long _observedMilliseconds;
    private int _observations;

    /// <summary>
    /// Bytes of all partitions of the update.
    /// </summary>
    public int TotalBytesToTransfer { get; set; }

    /// <summary>
    /// Bytes of the partitions already finished.
    /// </summary>
    public int FirmwareDownloaded { get; set; }

    /// <summary>
    /// Seconds added to the estimate for the steps that transfer no bytes (partition start, commit).
    /// </summary>
    public int AdditionalTimeNeededForCompletion { get; set; }

    /// <summary>
    /// Speed observations needed before an estimate is given; -1 estimates from the first one.
    /// </summary>
    public int EstimationThreshold { get; set; } = -1;

    /// <summary>
    /// Average speed of the observations in bytes per second; 0 before any observation.
    /// </summary>
    public double TransferSpeed => _observedMilliseconds > 0 ? _observedBytes * 1000d / _observedMilliseconds : 0;

    public void ResetData()
    {
        FirmwareDownloaded = 0;
        _observedBytes = 0;
        _observedMilliseconds = 0;
        _observations = 0;
    }

    public void AddNewSpeedObservation(int bytes, int milliseconds)
    {
        _observedBytes += bytes;
        _observedMilliseconds += milliseconds;
        _observations++;
    }

    /// <summary>
    /// Percentage of all bytes transferred, with the offset into the current partition counted.
    /// </summary>
    public double CalculateProgress(int currentPartitionOffset)
    {
        if (TotalBytesToTransfer <= 0)
        {
            return 0;
        }

        return Math.Min(100d, (FirmwareDownloaded + currentPartitionOffset) * 100d / TotalBytesToTransfer);
    }

    /// <summary>
    /// Remaining seconds, or -1 while the speed is not yet known.
    /// </summary>
    public int GetTimeEstimation(int currentPartitionOffset)
    {
        if (TransferSpeed <= 0 || _observations < EstimationThreshold)
        {
            return -1;
        }

        var remainingBytes = Math.Max(0, TotalBytesToTransfer - FirmwareDownloaded - currentPartitionOffset);
        return (int)Math.Ceiling(remainingBytes / TransferSpeed) + Math.Max(0, AdditionalTimeNeededForCompletion);
    }
}
