/*
 * Opens the external voice-assistant app for the product being set up, unless the user chose to
 * skip voice-assistant setup.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.VoiceAssistant;

public class NavigateToVoiceAssistantTask : SetupTask<bool>
{
    private IExternalAppService _externalAppService;
    public NavigateToVoiceAssistantTask(OneApp.Core.Interfaces.Services.IExternalAppService externalAppService, OneApp.Core.Interfaces.Loading.IAppLoader appLoader)
        : base(appLoader)
    {
        _externalAppService = externalAppService;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // The skip choice comes from a task parameter in the execution context, not from the setup
        // parameters.
        var skip = GetParameter<SkipVoiceAssistantParameter>(executionContext);
        if (skip.Skip)
        {
            return;
        }

        // The serial may be null if the product or its info is missing. It is passed on unchanged,
        // with no check.
        var serial = parameters.Product?.ProductInfo?.Serial;
        await _externalAppService.OpenAppAmazonAlexaAppAsync(serial);
    }
}
