/*
 * Asks whether shape configuration can be skipped when the product already reports a design ID.
 * The task reads the ID from the shape manager's status for the product. If the ID qualifies, it
 * shows a skip-or-reconfigure prompt, and choosing skip sets the shape-already-configured flag on
 * the shared setup parameters for later tasks to read.
 */
using OneApp.Dratedex.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;
using OneApp.Strings;
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models.Messaging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class AskSkipShapeDesignTask : SetupTask<bool>
{
    private readonly IJalnoRoShapeManager _shapeManager;
    private readonly IDialogService _dialogService;

    public AskSkipShapeDesignTask(IJalnoRoShapeManager shapeManager, IDialogService dialogService, IAppLoader appLoader) : base(appLoader)
    {
        _shapeManager = shapeManager;
        _dialogService = dialogService;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;

        ProgressMessage = new MessageBlock(FeatureResources.ProductSetupDetectingDesignID);
        var designId = (await _shapeManager.ObtainSoundWallStatusAsync(product)).DesignId;

        // Only IDs longer than six characters prompt: a seven-character ID shows the question,
        // while an empty or six-character one leaves the flag as it was. Choosing reconfigure also
        // leaves the flag unchanged rather than resetting it.
        if (!string.IsNullOrEmpty(designId) && designId.Length > 6)
        {
            var question = string.Format(FeatureResources.ShapeConfigurationAlreadyConfiguredQuestion, designId);
            var skip = await _dialogService.ShowPromptAsync(question, FeatureResources.ShapeConfigurationAlreadyConfiguredTitle, FeatureResources.ShapeConfigurationAlreadyConfiguredSkip, FeatureResources.ShapeConfigurationAlreadyConfiguredReconfigure, false, false);
            if (skip)
                parameters.JalnoRoShapeInfo.ShapeAlreadyConfigured = true;
        }
    }
}
