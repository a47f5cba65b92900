/*
 * Manages speaker link groups and stereo pairs. It finds a product's primary and secondary
 * speakers, copies sound settings from a primary onto its secondaries, and sets, breaks or resets
 * a product's pair role and channel.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.SpeakerLink;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Interfaces.Managers;

public interface ISpeakerLinkGroupManager
{
    #region Speaker Link

    Task CheckSpeakerLinkSetupAsync();

    bool HasIntactStereoPair(IProduct product);

    Task UpdateProductsAsync();

    /// <summary>
    /// Returns void, so the state it fetches is not handed back and the call cannot be awaited.
    /// </summary>
    void GetProductSpeakerLinkStateFromCloud();

    /// <summary>
    /// The result is nullable, so null must be handled apart from an empty list.
    /// </summary>
    Task<List<IProduct>?> GetSpeakerLinkSecondariesAsync(IProduct product);

    Task<List<IProduct>?> GetSpeakerLinkAssociationsAsync(IProduct product);

    /// <summary>
    /// Returns null when no primary can be chosen, so callers must check before aligning settings.
    /// </summary>
    IProduct? DeterminePrimaryProduct(IProduct product, SpeakerLinkPairGroupParameter speakerLinkGroup);

    /// <summary>
    /// The primary may be null here, while the result list is never declared nullable.
    /// </summary>
    Task<List<IProduct>> DetermineSecondarySpeakersAsync(ISetupParameters parameters, IProduct? primarySpeaker);

    /// <summary>
    /// Aligns every setting in one call; the methods below align one setting each.
    /// </summary>
    Task AlignAllSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers);

    /// <summary>
    /// Bass, treble, loudness and fade-in take a SoundAdjustments value to apply, while the other
    /// align calls take only the speakers.
    /// </summary>
    Task AlignBassSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers, SoundAdjustments settings);

    Task AlignTrebleSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers, SoundAdjustments settings);

    Task AlignLoudnessSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers, SoundAdjustments settings);

    Task AlignIxsaVexSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers);

    Task AlignDirectivitySettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers);

    Task AlignFadeInSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers, SoundAdjustments settings);

    Task AlignAmbienceSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers);

    Task AlignProximitySettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers);

    /// <summary>
    /// forceDigitalPowerLink is a required flag, so each caller must choose it explicitly.
    /// </summary>
    Task<bool> BreakPairAsync(IProduct primarySpeaker, IProduct secondarySpeaker, bool forceDigitalPowerLink);

    /// <summary>
    /// The secondary speaker is an optional string identifier, left null by default.
    /// </summary>
    Task<bool> SetStereoPairForProductAsync(IProduct product, SpeakerLinkPairRole role, string? secondarySpeaker = null);

    Task<bool> SetStereoPairChannelForProductAsync(IProduct product, SpeakerLinkChannel channel);

    /// <summary>
    /// Set, channel and reset calls report success as a bool, so callers must check the result.
    /// </summary>
    Task<bool> ResetStereoPairStateForProductAsync(IProduct product);

    #endregion
}
