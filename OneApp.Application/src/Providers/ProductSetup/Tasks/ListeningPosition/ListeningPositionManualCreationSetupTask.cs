/*
 * Creates a speaker group from the connected speakers, builds a listening position on it with the
 * current stand angle, activates it, records the new ids in the setup parameters and publishes an
 * analytics message. The group must be created first because the position needs the created
 * group's id and name. An empty position id ends the task with a warning and leaves the parameters
 * unchanged, and a null created group throws.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Helpers.Cpl;
using OneApp.Core.Helpers.ListeningPosition;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.ListeningPosition;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Utilities.Threading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class ListeningPositionManualCreationSetupTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;
    private readonly ITinyMessengerHub _messenger;

    public ListeningPositionManualCreationSetupTask(IAppLoader appLoader, INavigationService navigationService, ITinyMessengerHub messenger) : base(appLoader)
    {
        _navigationService = navigationService;
        _messenger = messenger;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        var connectedSpeakers = await product.Output.GetConnectedSpeakersAsync(true);
        // Speakers with an empty or null Type are dropped; each kept speaker starts at distance 0
        // with the default role for its id.
        var suggestion = connectedSpeakers.Where(x => !string.IsNullOrEmpty(x.Type))
            .Select(x => new SpeakerItem()
            {
                Id = x.Id,
                Type = x.Type,
                Distance = 0,
                Role = SpeakerGroupIdHelper.GetDefaultRoleForInternalId(x.Id)
            }).ToList();

        // The crossover is fixed at 120, and the latency profile follows ShouldUseLowLatency as
        // set by earlier tasks.
        var speakerGroup = new SpeakerGroup()
        {
            FriendlyName = string.Empty,
            Items = suggestion,
            SpeakerPreset = parameters.PresetNumberToUse,
            CrossoverFrequency = 120,
            LatencyProfile = parameters.ShouldUseLowLatency ? LatencyProfile.Low : LatencyProfile.Normal,
        };

        // May be null, in which case no angle is passed when the listening position is created.
        var standPositionParam = GetParameter<StandPositionAngleParameter>(executionContext);

        if (product != null)
        {
            var createdSpeakerGroup = await product.SpeakerGroup.CreateSpeakerGroupItemAsync(speakerGroup);
            if (createdSpeakerGroup != null)
            {
                var listeningPositionId =
                    await product.ListeningPosition.CreateListeningPositionWithSpeakerGroupAsync(
                        createdSpeakerGroup.FriendlyName,
                        createdSpeakerGroup.Id,
                        standPositionParam?.CurrentAngle);

                if (string.IsNullOrEmpty(listeningPositionId))
                {
                    Logger.Warn("Listening position not created");
                    return;
                }

                // Started without being awaited, so activation below does not wait for it.
                BackgroundTask.RunNonBlocking(product.Output.UpdateForceOnModeAsync(true));

                await product.ListeningPosition.ActivateListeningPositionAsync(listeningPositionId);
                // These values feed later tasks, such as the speaker group scans that read
                // ListeningPositionSpeakerGroupId.
                parameters.ListeningPositionId = listeningPositionId;
                parameters.ListeningPositionSpeakerGroupId = createdSpeakerGroup.Id;
                parameters.ListeningPositionSetupSuccessfully = true;
                parameters.ShouldUseLowLatency = true;
                // The analytics total is Wisa speakers plus PL speakers, counted from the kept
                // suggestion list; for example, two Wisa speakers and one PL speaker report a
                // total of three.
                var numberOfWisaSpeakers = suggestion.Count(s => s.Id.IsWisaSpeaker());
                var numberOfPassiveExtention = suggestion.Count(s => s.Id.IsPlSpeaker() && s.Type != null);
                var roomCorrection = suggestion.FirstOrDefault(x => x.Id == "CentreFront")
                                         ?.Distance ?? 0;
                _messenger.Publish(ListeningPositionAnalyticsMessage.CreateListeningPosition(numberOfWisaSpeakers + numberOfPassiveExtention, parameters.NumberOfTotalExternalSpeakers, numberOfWisaSpeakers,
                    numberOfPassiveExtention, roomCorrection));
                return;
            }

            // Reached only when group creation returned null, so no listening position exists for
            // later tasks to use.
            throw new Exception("Not created");
        }
    }
}
