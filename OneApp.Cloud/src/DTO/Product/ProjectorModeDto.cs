namespace OneApp.Cloud.DTO.Product;

/// <summary>
/// A projector model the product can drive (api/v1/projectormode/models).
/// </summary>
public class ProjectorModeDto
{
    public string Id { get; set; }

    public string Vendor { get; set; }

    public string Model { get; set; }

    public string Version { get; set; }
}
