namespace OneApp.Cloud.DTO.Dlna;

/// <summary>
/// The fields of a pinned media server folder the app may change in the cloud.
/// </summary>
public class UpdateDlnaServerPinDto
{
    public string Name { get; set; }

    public string Url { get; set; }

    public string ImageUrl { get; set; }
}
