namespace OneApp.Cloud.DTO.Support;

/// <summary>
/// A beta feedback ticket as the cloud returns it.
/// </summary>
public class CenterCodeDto
{
    public string Id { get; set; }

    public string Key { get; set; }

    public string Url { get; set; }

    public string Status { get; set; }

    public string Description { get; set; }
}
