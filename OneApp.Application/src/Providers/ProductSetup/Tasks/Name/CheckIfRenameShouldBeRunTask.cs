using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Name;

/// <summary>
/// Skips the rename phase, with its friendly-name screen, when the setup parameters ask for the
/// rename to be skipped.
/// </summary>
public class CheckIfRenameShouldBeRunTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        executionContext.SkipCurrentPhase = parameters.ShouldSkipRename;
        Logger.Info($"Check rename. Skipping {executionContext.SkipCurrentPhase}");
    }
}
