namespace OneApp.Core.Models.Product.Projector;

/// <summary>
/// A projector model the cloud knows, offered when setting up projector mode.
/// </summary>
public class ProjectorMode
{
    public string Id { get; set; }
    public string Vendor { get; set; }
    public string Model { get; set; }
    public string Version { get; set; }
}
