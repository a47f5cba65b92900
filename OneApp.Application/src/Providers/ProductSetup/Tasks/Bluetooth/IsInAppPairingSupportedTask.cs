/*
 * Decides whether the in-app pairing component applies, skipping it on Android, for products whose
 * in-app pairing type is None, and for products supporting Baldwin whose active audio source is
 * Phono, DAB or FM. The audio source is read from the product only when the earlier checks have
 * not already skipped it.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Base;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Playback;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Bluetooth
{
    public class IsInAppPairingSupportedTask(
        CoreDeviceInformation deviceInformation,
        Core.Interfaces.Loading.IAppLoader appLoader) : SetupTask<bool>(appLoader)
    {
        private readonly CoreDeviceInformation _deviceInformation = deviceInformation;

        protected override async Task OnExecuteAsync(
            SetupParameters parameters,
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            if (_deviceInformation.PlatformType == Core.Models.DeviceInfo.PlatformType.Android)
            {
                executionContext.SkipCurrentComponent = true;
                return;
            }

            var capabilities = parameters.ProductSetup?.Capabilities;
            // Missing capabilities give null == None, which is false, so the component is not
            // skipped on that ground.
            var skipCurrentTask = capabilities?.PortableAudioCapabilities?.SupportsInAppPairing == Core.Models.Product.Configurations.InAppPairingType.None;
            executionContext.SkipCurrentComponent = skipCurrentTask;

            // The source check needs a connected product model, so it is left out when Product is
            // null.
            if (!skipCurrentTask && capabilities?.TypeCapabilities.SupportsBaldwin == true && parameters.Product != null)
            {
                var activeAudioSource = await parameters.Product.Playback.GetAudioSourceAsync();
                if (activeAudioSource.AudioSource == AppAudioSource.Phono
                    || activeAudioSource.AudioSource == AppAudioSource.Dab
                    || activeAudioSource.AudioSource == AppAudioSource.Fm)
                {
                    executionContext.SkipCurrentComponent = true;
                }
            }
        }
    }
}
