/*
 * Resolves a design token into a shape configuration during setup. It looks the token up in the
 * repository and then pings the product. Only when both succeed does it store the configuration on
 * the shared parameters, where LoadShapeConfigurationTask reads it; otherwise it sets an error
 * message and throws SetupTaskException.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Application.Models.ProductSetup;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation
{
    public class LoadShapeDesignTask : SetupTask<bool>
    {
        private readonly IRepository _repository;

        public LoadShapeDesignTask(IRepository repository, IAppLoader appLoader) : base(appLoader)
        {
            _repository = repository;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            var token = parameters.JalnoRoShapeInfo.DesignToken;

            var productToConfigure = parameters.Product;

            ProgressMessage = new MessageBlock(FeatureResources.ProductSetupLoadingDesign);
            var shapeConfigurationDto = await _repository.GetShapeConfigurationByTokenAsync(token);

            if (shapeConfigurationDto != null)
            {
                // The reachability check runs only after the design is found, so an unknown token
                // is reported as such even when the product is unreachable.
                var isResolved = await productToConfigure.ConnectionManager.PingAsync(false);
                if (isResolved)
                {
                    parameters.JalnoRoShapeInfo.ShapeConfiguration = new Core.Models.Product.Shape.ShapeConfiguration(shapeConfigurationDto);
                    // Marks the freshly loaded design as not yet applied to the product.
                    parameters.JalnoRoShapeInfo.ShapeAlreadyConfigured = false;
                }
                else
                {
                    string errorMessage = FeatureResources.ProductSetupLabelUnreachable;
                    ErrorMessage = new ErrorMessageBlock(errorMessage);
                    throw new SetupTaskException(errorMessage);
                }
            }
            else
            {
                // The token is formatted into the message, so the failed lookup can be identified.
                string errorMessage = string.Format(FeatureResources.ShapeConfigurationCouldNotFindDesignById, token);
                ErrorMessage = new ErrorMessageBlock(errorMessage);
                throw new SetupTaskException(errorMessage);
            }
        }
    }
}
