/*
 * Marks the current setup phase to be skipped when JalnoRoShapeInfo reports
 * ShapeAlreadyConfigured; otherwise it leaves the execution context untouched.
 */
using OneApp.Core.Interfaces.Loading;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class SkipIfShapeAlreadyConfiguredTask : SetupTask<Boolean>
{
    public SkipIfShapeAlreadyConfiguredTask(IAppLoader appLoader) : base(appLoader)
    {
        
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        if (parameters.JalnoRoShapeInfo.ShapeAlreadyConfigured)
        {
            executionContext.SkipCurrentPhase = true;
        }
    }
}
