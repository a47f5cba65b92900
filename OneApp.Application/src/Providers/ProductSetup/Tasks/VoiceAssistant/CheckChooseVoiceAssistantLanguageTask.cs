/*
 * Decides whether the voice assistant phase runs, using a SkipVoiceAssistantParameter held in the
 * execution context. If that parameter asks to skip, it publishes a skipped message for the
 * product on the messenger hub and marks the current phase to be skipped. Otherwise it publishes
 * an enabled message and the phase continues, and this includes the case where no such parameter
 * is present.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Wifi;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.VoiceAssistant;

public class CheckChooseVoiceAssistantLanguageTask : SetupTask<bool>
{
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public CheckChooseVoiceAssistantLanguageTask(ITinyMessengerHub tinyMessengerHub, IAppLoader appLoader)
        : base(appLoader)
    {
        _tinyMessengerHub = tinyMessengerHub;
    }


    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        IsTaskLoading = false;
        
        var skipVoiceAssistantParameter = this.GetParameter<SkipVoiceAssistantParameter>(executionContext);
        
        if (skipVoiceAssistantParameter?.Skip == true)
        {
            _tinyMessengerHub.Publish(VoiceAssistantSetupMessageBase.Skipped(parameters.ProductInfo));
            // Only the skip branch sets the phase flag. The enabled branch leaves it as it was.
            executionContext.SkipCurrentPhase = true;
        }
        else
        {
            _tinyMessengerHub.Publish(VoiceAssistantSetupMessageBase.Enabled(parameters.ProductInfo));
        }
        

    }
}
