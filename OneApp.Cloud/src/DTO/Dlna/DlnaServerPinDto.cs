namespace OneApp.Cloud.DTO.Dlna;

/// <summary>
/// A pinned folder of a media server saved in the cloud; Id is set by the cloud.
/// </summary>
public class DlnaServerPinDto
{
    public string Id { get; set; }

    public string Name { get; set; }

    public string Url { get; set; }

    public string ImageUrl { get; set; }
}
