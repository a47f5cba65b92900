/*
 * Skips the voice assistant setup phase when the product reports that it cannot run Alexa setup.
 */
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.MediaLibrary;
using OneApp.Application.Providers.ProductSetup.Phases;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Adapters;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Constants;

namespace OneApp.Application.Providers.ProductSetup.Tasks.VoiceAssistant;

public class CheckVoiceAssistantSetupTask : SetupTask<bool>
{
    public CheckVoiceAssistantSetupTask(IAppLoader appLoader)
        : base(appLoader)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // The value is a nullable bool and is null when ProductSetup is null. The phase is skipped
        // only on an explicit false, so an unknown capability lets the phase run.
        var canAssistantAlexaSetup = parameters.ProductSetup?.Capabilities.SetupCapabilities.SupportsAlexaSetup;
        if (canAssistantAlexaSetup == false)
        {
            executionContext.SkipCurrentPhase = true;
        }
    }
}
