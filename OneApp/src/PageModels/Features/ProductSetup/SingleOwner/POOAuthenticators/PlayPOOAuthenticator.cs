/*
 * Runs proof-of-ownership reconfiguration for the Play product in the setup conductor's current
 * parameters. The confirmation page reads its timeout and its result. Non-Play products get the
 * base timeout and a false result.
 */
using System.Threading.Tasks;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Logging;
using OneApp.Play.Interfaces;
using OneApp.SharedPortableAudio;

namespace OneApp.PageModels.Features.ProductSetup.SingleOwner.POOAuthenticators;

public class PlayPOOAuthenticator : POOAuthenticatorBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayPOOAuthenticator));
    private readonly IProductSetupConductor _setupConductor;

    public PlayPOOAuthenticator(IProductSetupConductor setupCondutor)
    {
        _setupConductor = setupCondutor;
    }

    public override int GetTimeoutInSec()
    {
        if (_setupConductor.Parameters.Product is IPlayProduct playProduct)
        {
            return playProduct.ProofOfOwnership.ReconfiguringTimeoutInSec;
        }

        return base.GetTimeoutInSec();
    }

    /// <summary>
    /// The result only reports whether reconfiguration succeeded. A failed re-initialization
    /// afterwards is logged, but true is still returned.
    /// </summary>
    public async Task<bool> PerformPOOReconfigurationAsync()
    {
        var product = _setupConductor.Parameters.Product;
        if (product is IPlayProduct playProduct)
        {
            bool hasPOO = await playProduct.ProofOfOwnership.StartReconfigurationAsync();

            if (hasPOO)
            {
                if (!await playProduct.InitializeAfterPOOReconfigurationAsync())
                {
                    _logger.Debug(() => "Failing initializing after POO");
                }
            }
            else
            {
                _logger.Debug(() => "Failing POO");
            }

            return hasPOO;
        }

        return false;
    }
}
