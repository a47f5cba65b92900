namespace OneApp.Cloud.DTO.Dlna;

/// <summary>
/// The fields of a media server the app may change in the cloud.
/// </summary>
public class UpdateDlnaServerDto
{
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
