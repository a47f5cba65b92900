using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Source;

namespace OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

/// <summary>
/// Capabilities of a portable product's source: never multiroom.
/// </summary>
public class PortableCapabilties : SourceCapabilitiesBase
{
    public override void SetupCapabilities(Source source, SourceType sourceType)
    {
        base.SetupCapabilities(source, sourceType);
        CanMultiroom = false;
    }
}
