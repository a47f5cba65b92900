/*
 * Groups readings and one user observation for a session; the serial, list and observation start
 * non-null, so callers can add readings directly.
 */
namespace OneApp.Syrotec.Models.ML;

public class MlSessionData
{
    public Guid SessionId { get; set; }
    public DateTime Timestamp { get; set; }
    public string DeviceSerial { get; set; } = string.Empty;
    public List<MlDeviceData> Readings { get; set; } = new();
    public MlUserObservation UserObservation { get; set; } = new();
    public int Duration { get; set; }
}
