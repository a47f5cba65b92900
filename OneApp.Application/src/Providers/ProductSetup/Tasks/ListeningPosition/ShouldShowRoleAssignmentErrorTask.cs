/*
 * Turns a room compensation failure recorded in the setup parameters into an error message for the
 * user. It maps the failure state to a title and description, builds a listening position failed
 * message whose help action opens an external support page, and sets it as the task's error. When
 * no failure state is present the task sets nothing.
 */
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Utilities.Factories;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class ShouldShowRoleAssignmentErrorTask(
    IAppLoader appLoader,
    Lazy<IBrowserService> browserService) : SetupTask<bool>(appLoader)
{
    private Lazy<IBrowserService> _browserService = browserService;
    
    /// <summary>
    /// The browser service is resolved only on first use, which happens when the help action runs.
    /// </summary>
    public IBrowserService BrowserService => _browserService.Value;

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Matches only a non-null state; a null state leaves no error message.
        if (parameters.RoomCompensationErrorState is { } status)
        {
            var errorText = GetErrorTextByState(status);
            
            // Item1 is the title and Item2 the description; the callback runs when the user asks
            // for help.
            var message = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructListeningPositionFailed(errorText.Item1, errorText.Item2, () =>
            {
                 NavigateToExternalNeedHelp();
            });
            SetErrorMessage(message, "Room sense failed");
        }
    }

    /// <summary>
    /// Maps six measurement failure states to their own title and description pair; any other
    /// value, including null, gets the product unresponsive texts.
    /// </summary>
    private Tuple<string, string> GetErrorTextByState(AdvancedRoomCompensationState? state)
    {
        string title = string.Empty;
        string description = string.Empty;
        
        if (state is AdvancedRoomCompensationState.MeasurementFailedMissingMicrophone)
        {
            title = FeatureResources.ErrorExternalMicrophoneMissing;
            description = FeatureResources.ErrorExternalMicrophoneMissingDescription;
        }
        else if (state is AdvancedRoomCompensationState.MeasurementFailedNounknownError)
        {
            title = FeatureResources.GeneralSomethingWentWrong;
            description = FeatureResources.GeneralSomethingWentWrongPleaseTryAgain;
        }
        else if (state is AdvancedRoomCompensationState.MeasurementFailedMicMuted)
        {
            title = FeatureResources.ErrorMicrophoneMuted;
            description = FeatureResources.ErrorMicrophoneMutedDescription;
        }
        else if (state is AdvancedRoomCompensationState.MeasurementFailedMicBlocked)
        {
            title = FeatureResources.ErrorMicrophoneSwitchedOff;
            description = FeatureResources.ErrorMicrophoneSwitchedOffDescription;
        }
        else if (state is AdvancedRoomCompensationState.MeasurementFailedNoisyEnvironment)
        {
            title = FeatureResources.ErrorNoisyEnvironment;
            description = FeatureResources.ErrorNoisyEnvironmentDescription;
        }
        else if (state is AdvancedRoomCompensationState.MeasurementFailedAudioDropouts)
        {
            title = FeatureResources.ErrorSpeakerMeasurementFailed;
            description = FeatureResources.ErrorSpeakerMeasurementFailedDescription;
        }
        else
        {
            title = FeatureResources.ErrorProductUnresponsive;
            description = FeatureResources.ErrorProductUnresponsiveDescription;
        }

        return new Tuple<string, string>(title, description);
    }
    /// <summary>
    /// async void so the parameterless callback can start it; the callback neither waits for the
    /// page to open nor sees any exception from it.
    /// </summary>
    private async void NavigateToExternalNeedHelp()
    {
        await BrowserService.OpenUrlInBrowserAsync(FaqConstants.JalnoroTheatreSupport, AppBrowserLaunchMode.External);
    }
}
