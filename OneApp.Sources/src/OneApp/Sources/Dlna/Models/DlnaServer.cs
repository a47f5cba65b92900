/*
 * Describes a DLNA media server that can be saved and synced with a backend. It is built either
 * from discovered fields, with search support off, or from a DTO. IsValid and ThrowIfInvalid
 * require the same four fields. Identity is the device UDN, not the stored Id. It converts to
 * create and update DTOs and takes server-side changes through Merge.
 */
using OneApp.Cloud.DTO.Dlna;
using OneApp.Core.Models;
using OneApp.Sources.Dlna.Models.Interfaces;

namespace OneApp.Sources.Dlna.Models;

public class DlnaServer : Updatable<DlnaServer>, IDlnaServerModel
{
    public DlnaServer(
        string id,
        string udn,
        string serverName,
        string friendlyName,
        string baseUrl,
        string contentUrl,
        string manufacturerName,
        string modelName,
        string imageUrl)
    {
        Id = id;
        Udn = udn;
        ServerName = serverName;
        FriendlyName = friendlyName;
        BaseUrl = baseUrl;
        ContentUrl = contentUrl;
        ManufacturerName = manufacturerName;
        ModelName = modelName;
        ImageUrl = imageUrl;
        // Only the DTO constructor can set search support. Servers built from discovered fields
        // start with it off.
        SearchSupported = false;
    }

    public DlnaServer(DlnaServerDto dto)
    {
        Id = dto.Id;
        Udn = dto.Udn;
        ServerName = dto.ServerName;
        FriendlyName = dto.FriendlyName;
        BaseUrl = dto.BaseUrl;
        ContentUrl = dto.ContentUrl;
        ManufacturerName = dto.ManufacturerName;
        ModelName = dto.ModelName;
        ImageUrl = dto.ImageUrl;
        SearchSupported = dto.SearchSupported;
    }

    /// <summary>
    /// All strings are empty, so the instance is neither valid nor persisted until it is populated.
    /// </summary>
    public DlnaServer()
    : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty) { }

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

    /// <summary>
    /// Id, the server and model names, and the image are not required. A newly discovered server
    /// can be valid before it is stored.
    /// </summary>
    public bool IsValid => !string.IsNullOrEmpty(Udn) && !string.IsNullOrEmpty(FriendlyName) && !string.IsNullOrEmpty(BaseUrl) && !string.IsNullOrEmpty(ContentUrl);
    public bool IsPersisted => !string.IsNullOrWhiteSpace(Id);

    /// <summary>
    /// Checks the same fields as IsValid, in the order Udn, FriendlyName, BaseUrl, ContentUrl. Only
    /// the first missing field is reported.
    /// </summary>
    public void ThrowIfInvalid()
    {
        if (string.IsNullOrEmpty(Udn))
            throw new Exception("Udn cannot be empty.");
        if (string.IsNullOrEmpty(FriendlyName))
            throw new Exception("FriendlyName cannot be empty.");
        if (string.IsNullOrEmpty(BaseUrl))
            throw new Exception("BaseUrlcannot be empty.");
        if (string.IsNullOrEmpty(ContentUrl))
            throw new Exception("ContentUrl cannot be empty.");
    }

    /// <summary>
    /// Comparing by Udn lets a discovered server without an Id match the stored copy of the same
    /// device.
    /// </summary>
    public override bool Equals(DlnaServer? other)
    {
        return Equals(other, o => Equals(Udn, o.Udn));
    }

    public override int GetHashCode()
    {
        return GetHashCode(Udn);
    }

    public override string ToString()
    {
        return FriendlyName;
    }

    /// <summary>
    /// Carries the same fields as the create DTO. Id is never sent, so it must come from elsewhere.
    /// </summary>
    public UpdateDlnaServerDto ToUpdateDlnaServerDto() => new()
    {
        FriendlyName = FriendlyName,
        BaseUrl = BaseUrl,
        ImageUrl = ImageUrl,
        ContentUrl = ContentUrl,
        Udn = Udn,
        ManufacturerName = ManufacturerName,
        ModelName = ModelName,
        SearchSupported = SearchSupported,
        ServerName = ServerName,
    };

    public DlnaServerDto ToCreateDlnaServerDto() => new()
    {
        FriendlyName = FriendlyName,
        BaseUrl = BaseUrl,
        ImageUrl = ImageUrl,
        ContentUrl = ContentUrl,
        Udn = Udn,
        ManufacturerName = ManufacturerName,
        ModelName = ModelName,
        SearchSupported = SearchSupported,
        ServerName = ServerName,
    };

    /// <summary>
    /// Udn and Id are left unchanged, so the object keeps its identity and hash code after a merge.
    /// </summary>
    protected override void Merge(DlnaServer fromServer)
    {
        ServerName = fromServer.ServerName;
        FriendlyName = fromServer.FriendlyName;
        BaseUrl = fromServer.BaseUrl;
        ContentUrl = fromServer.ContentUrl;
        ManufacturerName = fromServer.ManufacturerName;
        ModelName = fromServer.ModelName;
        ImageUrl = fromServer.ImageUrl;
        SearchSupported = fromServer.SearchSupported;
    }
}
