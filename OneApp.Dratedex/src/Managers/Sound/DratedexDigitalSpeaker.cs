/*
 * Adapts a digital speaker setup API to the sound-wall adapter contract by reading the speaker
 * setup, mapping its scan state to a sound-wall status and starting or stopping test tones by tile
 * name. Configuration updates and validation report success without calling the API. The product
 * status reads the setup directly for the speaker count and again through GetInfoFromProductAsync
 * for the status.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Interfaces;
using OneApp.Dratedex.Models.Sound;

namespace OneApp.Dratedex.Managers.Sound
{
    public class DratedexDigitalSpeaker(IDigitalPowerlinkSetup api) : ISoundWallAdapter
    {
        private readonly IDigitalPowerlinkSetup _api = api;

        public bool UseIotHub => true;

        public string Name => "BnrDigitalPowerlink";

        public async Task<SoundWallInformation> GetInfoFromProductAsync()
        {
            DigitalSpeakerSetup? speakerSetup = await _api.GetSpeakerSetupAsync();

            // A missing setup yields Unknown rather than an exception.
            if (speakerSetup is null)
            {
                return new SoundWallInformation(SoundWallStatus.Unknown);
            }

            // A scan in progress is reported as FirmwareUpdateInProgress, and any unlisted scan
            // state falls back to Unknown.
            return speakerSetup.ScanState switch
            {
                SpeakerScanType.Complete => new SoundWallInformation(SoundWallStatus.Complete),
                SpeakerScanType.InProgress => new SoundWallInformation(SoundWallStatus.FirmwareUpdateInProgress),
                SpeakerScanType.NotInitiated => new SoundWallInformation(SoundWallStatus.Init),
                _ => new SoundWallInformation(SoundWallStatus.Unknown)
            };
        }

        /// <summary>
        /// Both arguments are ignored and true is returned without an API call.
        /// </summary>
        public Task<bool> UpdateConfigurationAsync(OneApp.Core.Models.Product.Shape.ShapeConfiguration configuration, string configurationAsJson)
        {
            return Task.FromResult(true);
        }

        public Task<bool> SetTestToneAsync(OneApp.Core.Models.Product.Shape.ShapeTile tile, bool activate)
        {
            if (activate)
            {
                // The tile's FriendlyName names the speaker to the API, and the API's boolean is
                // passed straight back.
                return _api.StartSpeakerTestAsync(tile.FriendlyName);
            }
            else
            {
                return _api.StopSpeakerTestAsync(tile.FriendlyName);
            }
        }

        public Task<bool> ValidateAgainstConfigurationAsync(OneApp.Core.Models.Product.Shape.ShapeConfiguration configuration)
        {
            return Task.FromResult(true);
        }


        public async Task<ShapeProductStatus> GetSoundwallProductStatusAsync()
        {
            var speakerSetup = await _api.GetSpeakerSetupAsync();
            var soundwallInformation = await this.GetInfoFromProductAsync();

            // With no setup, the status is Unknown and the count falls back to 0.
            return new ShapeProductStatus(
                new SoundWallInformation(soundwallInformation.Status),
                speakerSetup?.Speakers?.Count ?? 0);
        }
    }
}
