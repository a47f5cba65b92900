/*
 * Runs after a software update and decides whether setup continues, skips ahead or stops, based on
 * a known-error evaluation of the product info. One recognised error shows a dialog and aborts.
 * Every other evaluation result just marks the current component as skipped.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Application.SoftwareUpdate.ProductErrorHandling;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

public class CanProceedAfterUpdateTask : SoftwareUpdateSetupTaskBase
{
    private readonly IDialogService _dialogService;
    /// <summary>
    /// The evaluator is created per task instance rather than injected, so its rules cannot be
    /// swapped through the constructor.
    /// </summary>
    private readonly KnownProductErrorEvaluator _knownProductErrorEvaluator = new KnownProductErrorEvaluator();
    public CanProceedAfterUpdateTask(IDialogService dialogService, ISoftwareUpdateMonitor softwareUpdateMonitor, IAppLoader appLoader) : base(appLoader,softwareUpdateMonitor)
    {
        _dialogService = dialogService;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = new CancellationToken())
    {
        // The evaluation reads only the product info held in the setup parameters. This task makes
        // no product call of its own.
        var knownStatus = _knownProductErrorEvaluator.EvaluateProduct(parameters.ProductInfo);

        switch (knownStatus.KnownProductError)
        {
            // Any result other than the wrong-serial case, including a no-error result, lands here
            // and only skips the current component.
            default:
                executionContext.SkipCurrentComponent = true;
                break;
            case KnownProductErrorsEnum.EXRightEarbudHaveWrongSerialNumber:
                // The dialog is awaited, so the abort flag below is set only after the user
                // dismisses the message.
                await _dialogService.ShowMessageAsync(
                    title: FeatureResources.EXError_ResetupInstructions_Body,
                    message: FeatureResources.GeneralUpdateHasFixedACriticalIssue
                    );
                // Aborting stops the remaining setup, unlike the default branch, which only skips
                // the current component.
                executionContext.AbortExecution = true;
                break;
        }
    }
}
