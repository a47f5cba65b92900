using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Dratedex.Extensions;

namespace OneApp.Dratedex.Managers.Source;

public class PlaybackExperienceSource(OneApp.Core.Models.Product.ProductInfo productInfo) : OneApp.Core.Models.Product.Source.Source(productInfo)
{
    public BnrSource BnrSource { get; }

    public bool HasShareUsageData { get; }

    public bool HasAcceptedTermsAndConditions { get; }

    private static OneApp.Core.Models.Playback.SourceType GetPlaybackSourceType(LegacySource? source)
    {
        // A null source or a friendly name with no matching BNR source type both yield
        // SourceType.None, never an exception.
        BnrSourceType? bnrSource = source?.FriendlyName.GetSourceTypeMk1();
        if (!bnrSource.HasValue)
        {
            return OneApp.Core.Models.Playback.SourceType.None;
        }
        return bnrSource.Value.ToSourceType();
    }
}
