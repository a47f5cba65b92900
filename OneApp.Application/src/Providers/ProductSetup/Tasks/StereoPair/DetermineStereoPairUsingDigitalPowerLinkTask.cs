/*
 * Asks the product's SpeakerLink whether the speaker uses the Digital Power Link protocol and
 * stores the answer in parameters.UseDigitalPowerLinkProtocol, which DetermineStereoPairTask reads
 * to skip its peer search.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.StereoPair;

public class DetermineStereoPairUsingDigitalPowerLinkTask : SetupTask<bool>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DetermineStereoPairUsingDigitalPowerLinkTask));

    public DetermineStereoPairUsingDigitalPowerLinkTask(IAppLoader appLoader)
        : base(appLoader)
    {
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        await base.OnExecuteAsync(parameters, executionContext, cancellationToken);

        var product = parameters.Product;
        if (product is null)
        {
            _logger.Error("Product not available");
            executionContext.SkipCurrentPhase = true;
            return;
        }

        // DetermineStereoPairTask reads this flag only later, so this task has to run first for
        // the flag to take effect; a missing product marks the phase skipped instead.
        parameters.UseDigitalPowerLinkProtocol = await product.SpeakerLink.IsSpeakerUsingDigitalPowerLinkAsync();
    }
}
