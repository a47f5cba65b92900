/*
 * Plain data holder for a reported panic: success flag, serial number, version, and numeric
 * address, type, details, index and time.
 */
namespace OneApp.Syrotec.Api.Health;

public class PanicEvent
{
    public bool IsSuccess { get; set; }
    public string? SerialNumber { get; set; }
    public string? Version { get; set; }
    public uint Address { get; set; }
    public uint Type { get; set; }
    public uint TypeDetails { get; set; }
    public uint Index { get; set; }
    public uint Time { get; set; }
}
