/*
 * App version and device facts attached to a log entry, where every field is an optional string.
 */
namespace OneApp.Models;

public class LogDetails
{
    public string? AppVersion { get; set; }
    public string? DeviceID { get; set; }
    public string? DeviceIdiom { get; set; }
    public string? DeviceModel { get; set; }
    public string? DevicePlatform { get; set; }
    public string? DeviceOSVersion { get; set; }
    public LogDetails() { }
}
