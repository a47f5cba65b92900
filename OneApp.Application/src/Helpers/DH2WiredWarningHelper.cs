/*
 * Decides whether setup may continue when a product's audio source is Xbox: other products and
 * other sources pass at once. Otherwise it asks the product to leave Xbox mode, reconnects, polls
 * the source, and returns true only if the source ends up as something other than Xbox, Analog or
 * Wireless.
 */
using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Connecting;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Playback;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using System.Reactive.Linq;
using OneApp.Application.Interfaces.ProductSetup;

namespace OneApp.Application.Helpers;

public static class DH2WiredWarningHelper
{
    public static async Task<bool> CheckAudioSourceAsync(
        IProductSetupConductor setupConductor,
        IAppLoader pageLoader,
        ILogger logger)
    {
        // Any product that isn't an IBaldwinProduct skips the check, and so does a null
        // Parameters.
        if (setupConductor.Parameters?.Product is not IBaldwinProduct baldwinProduct)
        {
            return true;
        }

        // Disposed on every return path, so the loading scope covers all the waits below.
        using var pageLoadingScope = pageLoader.CreateLoadingScope();

        var audioSource = (await baldwinProduct.Playback.GetAudioSourceAsync()).AudioSource;

        if (audioSource != AppAudioSource.Xbox)
        {
            return true;
        }

        logger.Warn("Product is in Xbox mode");

        if (await baldwinProduct.Xbox.StartXboxDisconnectionAsync())
        {
            logger.Info("Disconnected from Xbox");

            // Fixed 3-second pause between the disconnection and the reconnect attempt.
            await Task.Delay(3000);

            var connectionResult = await baldwinProduct.ConnectionManager
                .Connect()
                .WaitWithTimeoutAsync(x => x, TimeSpan.FromSeconds(10));

            if (connectionResult)
            {
                logger.Info("Connected successfully");

                audioSource = (await baldwinProduct.Playback.GetAudioSourceAsync()).AudioSource;

                // Polls at most 10 more times at 500 ms intervals, giving the source about 5
                // seconds to change.
                for (var i = 0; i < 10 && audioSource == AppAudioSource.Xbox; i++)
                {
                    await Task.Delay(500);

                    audioSource = (await baldwinProduct.Playback.GetAudioSourceAsync()).AudioSource;
                }

                // Analog and Wireless also count as failure and fall through to false.
                if (audioSource != AppAudioSource.Xbox &&
                    audioSource != AppAudioSource.Analog &&
                    audioSource != AppAudioSource.Wireless)
                {
                    logger.Info("Successfully left Xbox mode");

                    await Task.Delay(2000);

                    return true;
                }
            }
            else
            {
                logger.Error("Never connected after disconnecting from Xbox");
            }
        }
        else
        {
            logger.Error("Couldn't disconnect from Xbox");
        }

        // Reached when the disconnection fails, the reconnect fails, or the final source is Xbox,
        // Analog or Wireless.
        return false;
    }
}
