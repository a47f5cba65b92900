/*
 * Stands in for the speaker-link feature where a product lacks it. Every method of
 * IProductSpeakerLink except SpeakersChanged passes a fixed, neutral value to
 * DebugTask.ShouldNotBeCalledAsync and returns the resulting task. Yes/no and command results are
 * false, collections and text are empty, and several object results are null, so code that awaits
 * these members can carry on without a live link. LastSecondary is the only stored state, and no
 * call order is required.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.Sound;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

/// <summary>
/// Every return value is built fresh inside its method, so a caller that changes a returned list
/// does not affect later calls.
/// </summary>
public class UnavailableSpeakerLinkManager : IProductSpeakerLink
{
    /// <summary>
    /// Raises the three change events with an empty state: a null link argument and no secondaries
    /// in either list.
    /// </summary>
    public UnavailableSpeakerLinkManager()
    {
        this.SpeakerLinkChanged?.Invoke(this, null);
        this.SpeakerLinkSecondariesChanged?.Invoke(this, new List<SpeakerLinkSecondary>());
        this.SpeakerLinkAssociationChanged?.Invoke(this, new List<SpeakerLinkSecondary>());
    }

    public event System.EventHandler SpeakerLinkChanged;
    public event System.EventHandler<System.Collections.Generic.List<SpeakerLinkSecondary>> SpeakerLinkSecondariesChanged;
    public event System.EventHandler<System.Collections.Generic.List<SpeakerLinkSecondary>> SpeakerLinkAssociationChanged;

    /// <summary>
    /// Plain auto-property with no DebugTask report. It holds whatever product is assigned and
    /// starts as null.
    /// </summary>
    public IProduct LastSecondary { get; set; }

    /// <summary>
    /// Commands like this one answer false, so callers that branch on the result take their
    /// not-done path.
    /// </summary>
    public Task<bool> BreakPairingModeAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<SpeakerLinkProtocolVersion> GetProtocolVersionAsync(CancellationToken cancellationToken)
    {
        // Reports version 0.0 rather than null, so version comparisons still have a value to work
        // with.
        return DebugTask.ShouldNotBeCalledAsync(new SpeakerLinkProtocolVersion(0, 0));
    }

    /// <summary>
    /// The useFilter flag is ignored, and the peer list is empty either way.
    /// </summary>
    public Task<System.Collections.Generic.List<SpeakerLinkPeer>> GetPeersAsync(bool useFilter = true)
    {
        return DebugTask.ShouldNotBeCalledAsync(new System.Collections.Generic.List<SpeakerLinkPeer>());
    }

    /// <summary>
    /// The serial number and channel are ignored; no secondary is assigned.
    /// </summary>
    public Task<bool> SetSecondarySpeakerForAsync(string primarySerialNumber, SpeakerLinkChannel channel)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<System.Collections.Generic.List<SpeakerLinkSecondary>> GetSpeakerLinkSecondariesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new System.Collections.Generic.List<SpeakerLinkSecondary>());
    }

    public Task<System.Collections.Generic.List<SpeakerLinkSecondary>> GetSpeakerLinkAssociationSecondariesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new System.Collections.Generic.List<SpeakerLinkSecondary>());
    }

    /// <summary>
    /// Unlike the other members, this sends no DebugTask report and does nothing.
    /// </summary>
    public void SpeakersChanged()
    {
    }

    public Task<bool> IsInPairAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<AudioQualityEnum?> GetFormatAsync()
    {
        // Reports Lc3Plus rather than null, so a caller reading the format still gets a concrete
        // quality value.
        return DebugTask.ShouldNotBeCalledAsync(new AudioQualityEnum?(AudioQualityEnum.Lc3Plus));
    }

    public Task<bool> SetFormatAsync(AudioQualityEnum quality)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetSpeakerLinkRoleAsync(SpeakerLinkNewRole speakerLinkRole)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Returns a newly constructed diagnostics model rather than null, so callers can read its
    /// members; its contents are whatever the parameterless constructor sets.
    /// </summary>
    public Task<SpeakerLinkDiagnosticsModel> GetSpeakerLinkDiagnosticsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new SpeakerLinkDiagnosticsModel());
    }

    /// <summary>
    /// The raw diagnostics text is empty, which matches the default model above.
    /// </summary>
    public Task<string> GetRawSpeakerLinkDiagnosticsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(string.Empty);
    }

    public Task<bool> ResetCountersAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> IsSpeakerUsingDigitalPowerLinkAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Both association setters ignore the speakers passed in and return false, so no stereo or
    /// surround group is formed.
    /// </summary>
    public Task<bool> SetSpeakerLinkAssociationStereoAsync(SpeakerLinkProduct primarySpeaker, SpeakerLinkProduct secondarySpeaker)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetSpeakerLinkAssociationSurroundAsync(SpeakerLinkProduct primarySpeaker, List<SpeakerLinkProduct> secondaries)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetSpeakerLinkAssociationStandAloneAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// The association and its status both complete with null. The null-forgiving operator only
    /// silences nullable warnings, so callers must still check for null.
    /// </summary>
    public Task<SpeakerLinkAssociation> GetSpeakerLinkAssociationAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<SpeakerLinkAssociation>(null!);
    }

    public Task<SpeakerLinkStatus> GetSpeakerLinkAssociationStatusAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<SpeakerLinkStatus>(null!);
    }

    public Task<bool> SwapChannelsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<(int?, bool)> GetWifiChannelAsync()
    {
        // The tuple carries no channel and an unlocked flag, so no Wi-Fi channel is reported.
        return DebugTask.ShouldNotBeCalledAsync(((int?)null, false));
    }

    public Task<bool> SetWifiChannelAsync(int channel, bool locked)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// False here means callers treat this product as not being a secondary, which is consistent
    /// with IsInPairAsync also being false.
    /// </summary>
    public Task<bool> IsSecondaryAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<string> GetRoleAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(string.Empty);
    }

    public Task<SpeakerLinkPairRole> GetSpeakerRoleAsync()
    {
        // Completes with null, whereas GetRoleAsync gives an empty string.
        return DebugTask.ShouldNotBeCalledAsync<SpeakerLinkPairRole>(null);
    }

    /// <summary>
    /// The primary speaker identifier is an empty string, not null, so string operations on it do
    /// not throw.
    /// </summary>
    public Task<string> GetPrimarySpeakerAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(string.Empty);
    }

    public Task<bool> SetPrimarySpeakerAsync(SpeakerLinkChannel channel)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<SpeakerLinkChannel?> GetSpeakerLinkChannelAsync()
    {
        // Returns null rather than a default enum member, so no channel is reported as set.
        return DebugTask.ShouldNotBeCalledAsync((SpeakerLinkChannel?)null);
    }

    /// <summary>
    /// The channel argument is ignored and false is returned, so GetSpeakerLinkChannelAsync keeps
    /// reporting null.
    /// </summary>
    public Task<bool> SetSpeakerLinkChannelAsync(SpeakerLinkChannel channel)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
