using OneApp.Core.Extensions;
using OneApp.Core.Models.Capability;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Source;

namespace OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

/// <summary>
/// What the player may offer for the active source: multiroom, favourites, a play queue, which
/// play control and which next/previous commands.
/// </summary>
public abstract class SourceCapabilitiesBase
{
    public bool CanMultiroom { get; protected set; }

    public bool CanFavorite { get; protected set; }

    public bool SupportsPlayQueue { get; protected set; }

    public PlayerControlState PlayerControlState { get; set; }

    public PlayerNextPrevCommands NextPrevCommands { get; protected set; }

    /// <summary>
    /// Sets the capabilities from the source type given, which the caller may choose instead of the
    /// source's own type.
    /// </summary>
    public virtual void SetupCapabilities(Source source, SourceType sourceType)
    {
        CanFavorite = sourceType.SupportsFavorites();
        SupportsPlayQueue = sourceType.IsDeezerOrTidalOrDlna();
        PlayerControlState = sourceType.GetPlayerControlState();
        NextPrevCommands = sourceType.ShouldUseListUpDownCommands()
            ? PlayerNextPrevCommands.FastForward
            : PlayerNextPrevCommands.Track;
    }
}
