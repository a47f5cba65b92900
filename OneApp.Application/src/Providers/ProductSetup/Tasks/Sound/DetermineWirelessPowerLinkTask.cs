/*
 * Prepares a linked speaker pair for the wireless power link phase. It skips the phase only when
 * the product type reports neither power link nor secondary-role support, or when the pair lacks a
 * primary or a secondary. Otherwise it polls the primary until it lists its linked secondaries and
 * copies the matching secondary's base URL into that speaker's IP address. It then reads the
 * primary's power link settings and writes opposite stereo channels to both speakers, keeping the
 * audio latency. With no pair group it changes nothing.
 */
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.Powerlink;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Sound;

/// <summary>
/// Determines whether the user should run the wireless power link phase in setup
/// </summary>
public class DetermineWirelessPowerLinkTask : SetupTask<bool>
{
    #region Constructors

    /// <summary>
    /// Instantiates a DetermineWirelessPowerLinkTask
    /// </summary>
    public DetermineWirelessPowerLinkTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    #endregion

    #region Overrides
    /// <inheritdoc />
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var setupCapabilities = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo)?.Capabilities.SoundCapabilities;
        // Both flags must be explicitly false. When capabilities are null, each comparison is
        // false, so the task continues.
        if(setupCapabilities?.SupportsPowerLink == false && setupCapabilities?.SupportsWISAAsSecondary == false)
        {
            executionContext.SkipCurrentPhase = true;
            return;
        }
        if (parameters.SpeakerLinkPairGroup is not null)
        {
            var (primarySpeaker, secondarySpeaker) = parameters.SpeakerLinkPairGroup.GetPrimaryAndSecondary();

            if (primarySpeaker == null || secondarySpeaker == null)
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            var secondarySpeakers = new List<SpeakerLinkSecondary>();

            // The loop polls up to 30 times and stops after the first non-empty list. Every pass
            // ends with a 2 s delay, including a successful one, so waiting ranges from about 2 s
            // to 60 s plus call time.
            for (int numberOfSecondaries = 0, count = 0; numberOfSecondaries == 0 && count < 30; count++)
            {
                secondarySpeakers = await primarySpeaker.Product.SpeakerLink.GetSpeakerLinkSecondariesAsync();
                numberOfSecondaries = secondarySpeakers.Count;

                await Task.Delay(2000);
            }
            if (secondarySpeakers.Any())
            {
                // Matches by serial number. If no listed secondary matches, the stored address is
                // left unchanged.
                var secondarySpeakerBaseUrl = secondarySpeakers.FirstOrDefault(x => x.SerialNumber == secondarySpeaker.Product.ProductInfo.Serial)?.BaseUrl;
                if (secondarySpeakerBaseUrl != null)
                {
                    // Later calls to the secondary go to the address the primary reported.
                    secondarySpeaker.Product.ProductInfo.IpAddress = secondarySpeakerBaseUrl;
                }
            }

            var powerLinkSettings = await primarySpeaker.Product.Powerlink.GetPowerLinkSettingsAsync();
            // This starts as the same settings object. When the read returns null, both stay null
            // and nothing is written to either speaker.
            var powerLinkSettingsForSecondary = powerLinkSettings;

            if (powerLinkSettings != null)
            {
                // The primary keeps its own side and the secondary gets the other. For example, a
                // primary on Right yields Stereo_R for it and Stereo_L for the secondary. Any
                // channel other than Left or Right is treated like Left.
                switch (primarySpeaker.SpeakerLinkRole.Channel)
                {
                    case SpeakerLinkChannel.Left:
                        powerLinkSettings = new PowerlinkSettings(powerLinkSettings.AudioLatencyMs,
                            PowerLinkSettingsChannelSelect.Stereo_L, false);
                        // powerLinkSettings was just replaced, but the new object carries the same
                        // latency, so both speakers get the value that was read.
                        powerLinkSettingsForSecondary = new PowerlinkSettings(powerLinkSettings.AudioLatencyMs,
                            PowerLinkSettingsChannelSelect.Stereo_R, false);
                        break;

                    case SpeakerLinkChannel.Right:
                        powerLinkSettings = new PowerlinkSettings(powerLinkSettings.AudioLatencyMs,
                            PowerLinkSettingsChannelSelect.Stereo_R, false);
                        powerLinkSettingsForSecondary = new PowerlinkSettings(powerLinkSettings.AudioLatencyMs,
                            PowerLinkSettingsChannelSelect.Stereo_L, false);
                        break;

                    default:
                        powerLinkSettings = new PowerlinkSettings(powerLinkSettings.AudioLatencyMs,
                            PowerLinkSettingsChannelSelect.Stereo_L, false);
                        powerLinkSettingsForSecondary = new PowerlinkSettings(powerLinkSettings.AudioLatencyMs,
                            PowerLinkSettingsChannelSelect.Stereo_R, false);
                        break;
                }

                // The primary is written before the secondary. If the first call throws, the
                // secondary is not updated.
                await primarySpeaker.Product.Powerlink.SetPowerLinkSettingsAsync(powerLinkSettings);
                await secondarySpeaker.Product.Powerlink.SetPowerLinkSettingsAsync(powerLinkSettingsForSecondary);
            }
        }
    }
    #endregion
}
