using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Source;

namespace OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

/// <summary>
/// Capabilities when there is no source or no product to tell: no multiroom, no favourites; a play
/// queue only when <c>handleAdd</c> asks that adding to the queue be handled.
/// </summary>
public class DefaultCapabilities : SourceCapabilitiesBase
{
    private readonly bool _handleAdd;

    public DefaultCapabilities(bool handleAdd = true)
    {
        _handleAdd = handleAdd;
        SupportsPlayQueue = handleAdd;
    }

    public override void SetupCapabilities(Source source, SourceType sourceType)
    {
        base.SetupCapabilities(source, sourceType);
        CanMultiroom = false;
        CanFavorite = false;
        SupportsPlayQueue = _handleAdd;
    }
}
