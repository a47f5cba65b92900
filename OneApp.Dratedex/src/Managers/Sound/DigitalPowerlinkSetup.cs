/*
 * Reads a speaker setup from the SpeakerDigitalPowerlinkSetupResource and starts or stops a
 * localization sound on one speaker chosen by name. Each public method issues a fresh GET on that
 * resource, so no speaker list is kept between calls. The start and stop methods find the speaker
 * by friendly name in that GET result. They then send a sound-type modify request built from the
 * matched speaker: LocalizationNoise to start and None to stop. In those two methods failures are
 * logged and reported as false rather than thrown.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models.Sound;
using OneApp.Logging;

using System.Diagnostics.CodeAnalysis;
using SpeakerWired = OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;

namespace OneApp.Dratedex.Managers.Sound;

public class DigitalPowerlinkSetup : IDigitalPowerlinkSetup
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DigitalPowerlinkSetup));
    /// <summary>
    /// This single resource is shared by all three methods, and each call builds a new GET request
    /// from it.
    /// </summary>
    private readonly SpeakerDigitalPowerlinkSetupResource _bnrResource;

    public DigitalPowerlinkSetup(SpeakerDigitalPowerlinkSetupResource bnrResource)
    {
        _bnrResource = bnrResource;
    }

    /// <summary>
    /// Returns null when the GET is unsuccessful. Exceptions from building or executing the request
    /// are not caught here, unlike in the two test methods, so they reach the caller.
    /// </summary>
    public async Task<DigitalSpeakerSetup?> GetSpeakerSetupAsync()
    {
        var result = await _bnrResource.BuildGetRequest().ExecuteAsync();
        if (result.IsSuccessful)
        {
            var speakerSetup = result.Body();
            return new DigitalSpeakerSetup
            {
                ScanState = speakerSetup.Scan,
                Speakers = [.. speakerSetup.Speakers.Select(s => new SpeakerInfo())]
            };
        }

        return null;
    }

    public async Task<bool> StartSpeakerTestAsync(string friendlyName)
    {
        try
        {
            var response = await _bnrResource.BuildGetRequest().ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Warn("Failed to call GET speakers for speaker test, error is " + response.Error.ToLogString());
                return false;
            }

            List<Api.Zone.Resources.Sound.SpeakerWired.Speaker> speakers = response.Body().Speakers;
            // The match uses ordinal case-insensitive comparison, so "Kitchen" finds a speaker
            // named "kitchen". If several speakers share a name, the first one in the list is
            // used.
            SpeakerWired.Speaker? selectedSpeaker = speakers.FirstOrDefault(sp => friendlyName.Equals(sp.FriendlyName, StringComparison.OrdinalIgnoreCase));
            if (selectedSpeaker == null)
            {
                // The warning lists every known friendly name so that a mismatch can be diagnosed
                // from the log.
                _logger.Warn("Failed to locate the speaker with friendlyname " + friendlyName + ", existing speakers are " + string.Join(", ", speakers.Select(s => s.FriendlyName)));
                return false;
            }

            _logger.Info($"Invoking request on speaker with id:{selectedSpeaker.Id} and name:{selectedSpeaker.FriendlyName}, setting soundtype {Api.Zone.Resources.Sound.SoundType.LocalizationNoise}");
            // The modify request is built from the matched speaker object, not from the setup
            // resource.
            var testRequest = selectedSpeaker.BuildModifySoundTypeRequest(SoundType.LocalizationNoise);
            
            var testResponse = await testRequest.ExecuteAsync();
            if (!testResponse.IsSuccessful)
            {
                _logger.Warn("Failed to start the localization on speaker with friendlyname " + friendlyName + ", error is " + testResponse.Error.ToLogString());
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            // Any exception from the lookup or from either request ends here and becomes false, so
            // callers only ever see the boolean.
            _logger.Error(ex, "Failed to invoke speaker sound test");
            return false;
        }
    }

    /// <summary>
    /// Follows the same steps as StartSpeakerTestAsync but sets SoundType.None. The friendly name
    /// is resolved again against a new GET, not against the list the start call used.
    /// </summary>
    public async Task<bool> StopSpeakerTestAsync(string friendlyName)
    {
        try
        {
            var response = await _bnrResource.BuildGetRequest().ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Warn("Failed to call GET speakers for speaker test, error is " + response.Error.ToLogString());
                return false;
            }

            List<Api.Zone.Resources.Sound.SpeakerWired.Speaker> speakers = response.Body().Speakers;
            SpeakerWired.Speaker? selectedSpeaker = speakers.FirstOrDefault(sp => friendlyName.Equals(sp.FriendlyName, StringComparison.OrdinalIgnoreCase));
            if (selectedSpeaker == null)
            {
                _logger.Warn("Failed to locate the speaker with friendlyname " + friendlyName + ", existing speakers are " + string.Join(", ", speakers.Select(s => s.FriendlyName)));
                return false;
            }

            _logger.Info($"Invoking request on speaker with id:{selectedSpeaker.Id} and name:{selectedSpeaker.FriendlyName}, setting soundtype {Api.Zone.Resources.Sound.SoundType.None}");
            var testRequest = selectedSpeaker.BuildModifySoundTypeRequest(SoundType.None);
            
            var testResponse = await testRequest.ExecuteAsync();
            if (!testResponse.IsSuccessful)
            {
                _logger.Warn("Failed to stop the localization on speaker with friendlyname " + friendlyName + ", error is " + testResponse.Error.ToLogString());
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to invoke speaker sound test stop");
            return false;
        }
    }
}
