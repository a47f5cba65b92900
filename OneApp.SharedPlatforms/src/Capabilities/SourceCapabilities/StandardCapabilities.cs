using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Source;

namespace OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

/// <summary>
/// Capabilities of a networked product's source: it can join multiroom.
/// </summary>
public class StandardCapabilities : SourceCapabilitiesBase
{
    public override void SetupCapabilities(Source source, SourceType sourceType)
    {
        base.SetupCapabilities(source, sourceType);
        CanMultiroom = true;
    }
}
