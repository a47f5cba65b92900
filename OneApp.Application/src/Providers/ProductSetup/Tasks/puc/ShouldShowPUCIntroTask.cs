/*
 * Skips the PUC intro component when any of the product's PUC source settings already has a PUC
 * file. If none of them do, including when the list is empty, the component runs. The settings are
 * re-read from the product on each run.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.PUC;

namespace OneApp.Application.Providers.ProductSetup.Tasks.puc;

public class ShouldShowPUCIntroTask : SetupTask<bool>
{

    public ShouldShowPUCIntroTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,CancellationToken cancellationToken = default) 
    {
        var pucSources = await parameters.Product.PUC.GetPUCSourceSettingsAsync();

        // dont display pucintro since we are going to display tutorial place puc
        if(pucSources.Any(x => x.PUCSetting.PucFile != null))
        {
            executionContext.SkipCurrentComponent = true;    
            return;
        }
    }
}
