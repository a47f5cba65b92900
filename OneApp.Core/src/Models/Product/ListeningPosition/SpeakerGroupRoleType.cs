/*
 * Ties a speaker group member's role, type and id together; the role may be null, and ProductInfo
 * is set separately after construction.
 */
namespace OneApp.Core.Models.Product.ListeningPosition;

public class SpeakerGroupRoleType
{
    public SpeakerGroupRoleType(SpeakerGroupMemberRole? role, string type, string id)
    {
        Role = role;
        Type = type;
        Id = id;
    }

    public SpeakerGroupMemberRole? Role { get; set; }

    public string Type { get; set; }

    public string Id { get; set; }

    public ProductInfo ProductInfo { get; set; }
}
