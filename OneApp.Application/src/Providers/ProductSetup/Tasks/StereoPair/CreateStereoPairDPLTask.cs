using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

/// <summary>
/// Creates the stereo pair for speakers that use the Digital Power Link protocol: the primary
/// speaker is told the stereo association of both speakers. Speakers on the other protocol are
/// paired by CreateStereoPairTask.
/// </summary>
public class CreateStereoPairDPLTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        if (!parameters.UseDigitalPowerLinkProtocol)
        {
            return;
        }

        var (primarySpeaker, secondarySpeaker) = parameters.SpeakerLinkPairGroup.GetPrimaryAndSecondary();

        if (primarySpeaker is null || secondarySpeaker is null)
        {
            throw new SetupTaskException(FeatureResources.StereoPairingFailedGeneric);
        }

        ProgressMessage = new MessageBlock(FeatureResources.StereoPairingStarted);

        if (!await primarySpeaker.Product.SpeakerLink.SetSpeakerLinkAssociationStereoAsync(primarySpeaker, secondarySpeaker))
        {
            SetErrorMessage(SetupErrorMessageFactory.StereoPairMozartMessagesFactory.ConstructStereoPairGenericErrorMessage(), "stereo association failed");
        }
    }
}
