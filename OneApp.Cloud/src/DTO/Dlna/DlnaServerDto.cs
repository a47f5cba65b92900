namespace OneApp.Cloud.DTO.Dlna;

/// <summary>
/// A media server saved in the cloud; Id is set by the cloud.
/// </summary>
public class DlnaServerDto
{
    public string Id { get; set; }

    public string Udn { get; set; }

    public string ServerName { get; set; }

    public string FriendlyName { get; set; }

    public string BaseUrl { get; set; }

    public string ContentUrl { get; set; }

    public string ManufacturerName { get; set; }

    public string ModelName { get; set; }

    public string ImageUrl { get; set; }

    public bool SearchSupported { get; set; }
}
