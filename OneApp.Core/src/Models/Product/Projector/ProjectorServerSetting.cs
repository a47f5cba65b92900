namespace OneApp.Core.Models.Product.Projector;

/// <summary>
/// The serial device server a projector is reached through.
/// </summary>
public class ProjectorServerSetting
{
    public string? IpAddress { get; set; }

    public int? Port { get; set; }
}
