using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Dratedex.Extensions;

namespace OneApp.Dratedex.Managers.Source;

public class PlaybackExperienceSource : OneApp.Core.Models.Product.Source.Source
{
    public PlaybackExperienceSource(OneApp.Core.Models.Product.ProductInfo productInfo) : base(productInfo)
    {
    }

    /// <summary>
    /// A source of the product's source list, played by the named product; inUse marks it enabled
    /// (as EnableSourceAsync/DisableSourceAsync set it), and the lipsync flag whether its sound delay can be changed.
    /// </summary>
    public PlaybackExperienceSource(OneApp.Core.Models.Product.ProductInfo productInfo, BnrSource source, bool? inUse, string productName,
        bool supportsSoundDelayChange, int originalIndex = 0)
        : base(productInfo, source?.Id, source?.FriendlyName, productName, source?.Product?.JId,
            source?.SourceType?.Type.ToSourceType() ?? default, category: source?.Category?.ToString(), isEnabled: inUse,
            soundMode: source?.SoundMode, soundDelay: source?.SoundDelay, remoteList: source?.RemoteList,
            supportsSoundDelayChange: supportsSoundDelayChange, originalIndex: originalIndex)
    {
        BnrSource = source;
        HasShareUsageData = source?.ShareUsageData == true;
        HasAcceptedTermsAndConditions = source?.TermsAndConditions == SourceTerms.Accepted;
    }

    /// <summary>
    /// A source of an Mk1 product's list, whose type is read from its friendly name.
    /// </summary>
    public PlaybackExperienceSource(OneApp.Core.Models.Product.ProductInfo productInfo, LegacySource legacySource)
        : base(productInfo, legacySource?.Id, legacySource?.FriendlyName, null, legacySource?.Jid,
            GetPlaybackSourceType(legacySource), category: legacySource?.Category?.ToString())
    {
    }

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
