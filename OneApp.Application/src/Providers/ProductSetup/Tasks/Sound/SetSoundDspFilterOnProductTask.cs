/*
 * Activates on the product the sound DSP filter that matches the type chosen in the position
 * parameter. It sets a progress message, asks the sound manager for the product's filter setup and
 * fetches its filters. It then maps the chosen type to a filter by friendly name and makes that
 * filter active. The helper also publishes an analytics message for the chosen type.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Services;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Utilities.Extensions;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Sound
{
    public class SetSoundDspFilterOnProductTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
    {
        /// <summary>
        /// Both services are resolved from ServiceHelper when the task is constructed, not passed
        /// in.
        /// </summary>
        private readonly ISoundManager _soundManager = ServiceHelper.GetService<ISoundManager>();
        private readonly ITinyMessengerHub _tinyMessengerHub = ServiceHelper.GetService<ITinyMessengerHub>();

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // The progress text depends on whether the flow was started from settings.
            ProgressMessage = parameters.IsFromSettings
                ? new MessageBlock(FeatureResources.SpeakerPositionProgressMessage)
                : new MessageBlock(FeatureResources.ConnectToWifiStatusAddProductToAccount);

            var positionParameter = this.GetParameter<PositionParameter>(executionContext);
            positionParameter.ThrowIfParameterIsNull(nameof(positionParameter));

            var soundFilterManager = _soundManager.GetSoundDspFilterSetup(parameters.Product);

            var soundFilters = await soundFilterManager.GetSoundDspFiltersAsync();
            // With no filter list, no filter is activated and the task completes without error.
            if (soundFilters?.DspFilters is not null)
            {
                var soundFilterChoice = FindSelectedDspFilter(positionParameter.DspFilterType, soundFilters.DspFilters, parameters.ProductInfo);
                // When no filter matches, the active filter is left unchanged.
                if (soundFilterChoice is not null)
                {
                    await soundFilterManager.SetActiveDspfilterAsync(soundFilterChoice);
                }
            }
        }

        /// <summary>
        /// Maps each supported type to a fixed friendly name and returns the first filter with
        /// exactly that name; e.g. Wall returns the first filter named Wall. The analytics message
        /// is published before the lookup, so it is sent even when no filter matches. Any other
        /// type returns null without publishing.
        /// </summary>
        private DspFilter FindSelectedDspFilter(SoundDspFilterType dspFilterType, System.Collections.Generic.List<DspFilter> soundDspFilters, ProductInfo productInfo)
        {
            switch (dspFilterType)
            {
                case SoundDspFilterType.Corner:
                    {
                        _tinyMessengerHub.Publish(SpeakerPositionAnalyticsMessageBase.Corner(productInfo));
                        return soundDspFilters.FirstOrDefault(x => x.FriendlyName == "Corner");
                    }

                case SoundDspFilterType.Wall:
                    {
                        _tinyMessengerHub.Publish(SpeakerPositionAnalyticsMessageBase.Wall(productInfo));
                        return soundDspFilters.FirstOrDefault(x => x.FriendlyName == "Wall");
                    }

                case SoundDspFilterType.Free:
                    {
                        _tinyMessengerHub.Publish(SpeakerPositionAnalyticsMessageBase.Free(productInfo));
                        return soundDspFilters.FirstOrDefault(x => x.FriendlyName == "Free");
                    }

                case SoundDspFilterType.Table:
                    {
                        _tinyMessengerHub.Publish(SpeakerPositionAnalyticsMessageBase.Table(productInfo));
                        return soundDspFilters.FirstOrDefault(x => x.FriendlyName == "Table");
                    }

                default:
                    return null;
            }
        }
    }
}
