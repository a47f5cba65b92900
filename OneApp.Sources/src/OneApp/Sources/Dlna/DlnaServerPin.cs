/*
 * Describes a pinned entry that belongs to a DLNA server: it holds a name, a URL and an image URL,
 * plus an Id and the owning server's Id. A pin can be built from a DTO together with the server
 * Id. Equality and hashing use only Id. The DTO conversions and Merge carry only Name, ImageUrl
 * and Url, so Id and ServerId never change through them.
 */
using OneApp.Cloud.DTO.Dlna;
using OneApp.Core.Models;

namespace OneApp.Sources.Dlna;

public class DlnaServerPin : Updatable<DlnaServerPin>
{
    public DlnaServerPin(string id, string serverId, string name, string url, string imageUrl)
    {
        Id = id;
        ServerId = serverId;
        Name = name;
        Url = url;
        ImageUrl = imageUrl;
    }
    
    /// <summary>
    /// ServerId comes from the argument rather than from the DTO.
    /// </summary>
    public DlnaServerPin(DlnaServerPinDto dto, string serverId)
    {
        Id = dto.Id;
        Name = dto.Name;
        Url = dto.Url;
        ImageUrl = dto.ImageUrl;
        ServerId = serverId; 
    }

    /// <summary>
    /// Every field is empty here, so a new instance reports IsValid and IsPersisted as false until
    /// it is filled.
    /// </summary>
    internal DlnaServerPin() : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty) { }

    public string ServerId { get; set; }
    
    public string Id { get; set; }
    
    public string Name { get; set; }
    
    public string Url { get; set; }
    
    public string ImageUrl { get; set; }

    /// <summary>
    /// Id is not part of this check, so an unsaved pin can still be valid.
    /// </summary>
    public bool IsValid => !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Url) && !string.IsNullOrEmpty(ServerId);
    /// <summary>
    /// An Id made only of whitespace also counts as not persisted.
    /// </summary>
    public bool IsPersisted => !string.IsNullOrWhiteSpace(Id);
    
    public override bool Equals(DlnaServerPin? other)
    {
        return Equals(other, o => Equals(Id, o.Id));
    }

    public override int GetHashCode()
    {
        return GetHashCode(Id);
    }

    public override string ToString()
    {
        return Name;
    }

    public DlnaServerPinDto ToDlnaServerPinDto() => new()
    {
        Name = Name,
        ImageUrl = ImageUrl,
        Url = Url,
    };

    public UpdateDlnaServerPinDto ToUpdateDlnaServerPinDto() => new()
    {
        Name = Name,
        ImageUrl = ImageUrl,
        Url = Url,
    };

    protected override void Merge(DlnaServerPin fromServer)
    {
        Name = fromServer.Name;
        ImageUrl = fromServer.ImageUrl;
        Url = fromServer.Url;
    }
}
