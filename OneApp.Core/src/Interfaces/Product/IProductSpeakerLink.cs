/*
 * Controls linking between speakers. It can set stereo, surround or standalone associations, query
 * roles, channels, peers and secondaries, and tune link format, Wi-Fi channel and diagnostics.
 * Three events report changes: one without data and two that carry the current list of
 * secondaries. LastSecondary is a settable property that holds a product reference across calls.
 * Most commands return a bool for success, and several getters return nullable values so an
 * implementation can report that no value is available.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.ProductModel.SpeakerLink;
using OneApp.Core.MSDK.Options;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductSpeakerLink
    {
        event EventHandler SpeakerLinkChanged;

        event EventHandler<List<SpeakerLinkSecondary>> SpeakerLinkSecondariesChanged;

        /// <summary>
        /// Carries secondaries from the association, matching
        /// GetSpeakerLinkAssociationSecondariesAsync, while the event above matches
        /// GetSpeakerLinkSecondariesAsync.
        /// </summary>
        event EventHandler<List<SpeakerLinkSecondary>> SpeakerLinkAssociationChanged;

        IProduct LastSecondary { get; set; }

        Task<bool> IsSpeakerUsingDigitalPowerLinkAsync();

        Task<bool> SetSpeakerLinkAssociationStereoAsync(SpeakerLinkProduct primarySpeaker, SpeakerLinkProduct secondarySpeaker);

        /// <summary>
        /// Surround takes a list of secondaries, whereas stereo takes exactly one.
        /// </summary>
        Task<bool> SetSpeakerLinkAssociationSurroundAsync(SpeakerLinkProduct primarySpeaker, List<SpeakerLinkProduct> secondaries);

        Task<bool> SetSpeakerLinkAssociationStandAloneAsync();

        Task<SpeakerLinkAssociation> GetSpeakerLinkAssociationAsync();

        Task<SpeakerLinkStatus> GetSpeakerLinkAssociationStatusAsync();

        Task<SpeakerLinkProtocolVersion> GetProtocolVersionAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// The filter is on by default; pass false for the unfiltered peer list.
        /// </summary>
        Task<List<SpeakerLinkPeer>> GetPeersAsync(bool useFilter = true);

        Task<bool> IsSecondaryAsync();

        Task<bool> SetPrimarySpeakerAsync(SpeakerLinkChannel channel);

        Task<bool> SetSecondarySpeakerForAsync(string primarySerialNumber, SpeakerLinkChannel channel);

        Task<bool> BreakPairingModeAsync();

        Task<List<SpeakerLinkSecondary>> GetSpeakerLinkSecondariesAsync();

        Task<List<SpeakerLinkSecondary>> GetSpeakerLinkAssociationSecondariesAsync();

        Task<bool> SetSpeakerLinkRoleAsync(SpeakerLinkNewRole speakerLinkRole);

        Task<SpeakerLinkPairRole> GetSpeakerRoleAsync();

        Task<string> GetPrimarySpeakerAsync();

        Task<SpeakerLinkChannel?> GetSpeakerLinkChannelAsync();

        Task<bool> SetSpeakerLinkChannelAsync(SpeakerLinkChannel channel);

        /// <summary>
        /// Returns void, so callers cannot await it.
        /// </summary>
        void SpeakersChanged();

        Task<bool> IsInPairAsync();

        Task<AudioQualityEnum?> GetFormatAsync();

        Task<bool> SetFormatAsync(AudioQualityEnum quality);

        Task<SpeakerLinkDiagnosticsModel> GetSpeakerLinkDiagnosticsAsync();

        /// <summary>
        /// Returns diagnostics as a raw string, unlike the parsed model above.
        /// </summary>
        Task<string> GetRawSpeakerLinkDiagnosticsAsync();

        Task<bool> ResetCountersAsync();

        /// <summary>
        /// Returns an unnamed pair of a nullable int and a bool; SetWifiChannelAsync takes a
        /// channel and a locked flag.
        /// </summary>
        Task<(int?, bool)> GetWifiChannelAsync();

        Task<bool> SetWifiChannelAsync(int channel, bool locked);

        Task<bool> SwapChannelsAsync();
    }
}
