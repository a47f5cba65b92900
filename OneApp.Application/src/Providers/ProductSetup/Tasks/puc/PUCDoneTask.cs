/*
 * Ends setup and starts the PUC intro. The loading flag is cleared and setup is marked finished
 * before the initializer is awaited. Both are therefore already set even if
 * InitializePUCIntroAsync throws or takes a long time.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Application.Models.ProductSetup;
using System.Threading.Tasks;
using System.Threading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.puc;

public class PUCDoneTask : SetupTask<bool>
{
    private readonly IProductSetupInitializer _productSetupInitializer;

    public PUCDoneTask(IProductSetupInitializer productSetupInitializer, IAppLoader appLoader) : base(appLoader)
    {
        _productSetupInitializer = productSetupInitializer;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        this.IsTaskLoading = false;
        executionContext.IsSetupFinished = true;
      
        await _productSetupInitializer.InitializePUCIntroAsync(parameters.Product);
    }

}
