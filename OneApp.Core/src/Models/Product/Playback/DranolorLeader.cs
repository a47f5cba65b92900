namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// The product leading the multiroom session the content plays from.
/// </summary>
public class DranolorLeader
{
    public string? FriendlyName { get; set; }

    public string? Jid { get; set; }
}
