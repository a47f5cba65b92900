/*
 * Decides whether the place-PUC tutorial component runs. The component is skipped only when some
 * PUC source has a PUC file and a source setting is already stored on the parameters. The
 * exception is a stored setting with a null Id and Loudspeaker output, in which case the tutorial
 * runs.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.PUC;

namespace OneApp.Application.Providers.ProductSetup.Tasks.puc;

public class ShouldShowTutorialPlacePUCTask : SetupTask<bool>
{
    public ShouldShowTutorialPlacePUCTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default) 
    {
        var pucSources = await parameters?.Product?.PUC.GetPUCSourceSettingsAsync();
        // do the check inside the task, to always have access to it in other tasks
        if(pucSources.Any( x => x.PUCSetting.PucFile != null))
        {
            if(parameters.PUCSourceSetting != null)
            {
                // This property pattern matches only when Id is null and the output is
                // Loudspeaker. A setting with an Id set, whatever its output, falls through to the
                // skip below.
                if(parameters.PUCSourceSetting is { Id: null, PUCSetting.Output: PUCSettingsOutput.Loudspeaker })
                {
                    return;
                }
                executionContext.SkipCurrentComponent = true;
            }
        }
    }
}
