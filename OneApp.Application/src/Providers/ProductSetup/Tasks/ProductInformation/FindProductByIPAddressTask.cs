/*
 * Locates a product for Google voice assistant setup by the IP address in the setup parameters and
 * chooses the next setup phase. If a discovered product is already known, the phase is skipped.
 * Otherwise the address is validated, a Bonjour search for a device with that address runs for up
 * to 30 seconds, and any DiscoveredProduct it finds must map to a Google setup category. Each
 * failure sets ErrorMessage and throws a SetupTaskException; success fills the discovery fields of
 * the parameters and sets executionContext.NextPhase.
 */
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Strings;
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class FindProductByIPAddressTask(IProductLocator productLocator, IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    private static ILogger _logger = LoggerFactory.CreateLogger("FindProductByIPAddressTask");
    private readonly IProductLocator _productLocator = productLocator;

    protected override async Task OnExecuteAsync(OneApp.Application.Models.ProductSetup.SetupParameters parameters, OneApp.Application.Models.ProductSetup.SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        if(parameters.DiscoveredProduct != null)
        {
            // A product found earlier makes this lookup unnecessary, so the phase is skipped
            // instead of overwriting it.
            executionContext.SkipCurrentPhase = true;
            return;
        }

        ValidateIPAdress(parameters.GVAInfo.IPAddress);

        ProgressMessage = new MessageBlock(string.Format(FeatureResources.SetupLookingForProductSetupByGoogleHome));

        // Matching compares the entered string with each device's IpAddress string as it stands;
        // the address parsed during validation is not used here.
        var product = await _productLocator.FindBonjourProductAsync(d => d.IpAddress == parameters.GVAInfo.IPAddress, TimeSpan.FromSeconds(30), cancellationToken);

        if(product != null)
        {
            parameters.DiscoveryMethod = product.DiscoveryMethod;

            // A found product that is not a DiscoveredProduct only sets DiscoveryMethod; no phase
            // is chosen and no error is raised.
            if (product is DiscoveredProduct discoveredProduct)
            {
                SetParametersForDiscoveredProduct(parameters, discoveredProduct, executionContext);
            }
        }
        else
        {
            var description = $"{FeatureResources.ProductSetupCheckIfOn}{Environment.NewLine}{FeatureResources.ProductSetupTryAgain}";
            ErrorMessage = new ErrorMessageBlock(FeatureResources.ProductSetupCannotFindGoogleSetupProduct, description);

            throw new SetupTaskException($"Failed to find product of type {parameters.ProductSetup}");
        }
    }

    private void ValidateIPAdress(string iPAdressAsString)
    {
        // Only the success of TryParse is checked and the parsed value is discarded. Null or empty
        // input also fails to parse and throws.
        if(!IPAddress.TryParse(iPAdressAsString, out var iPAddress))
        {        
            ErrorMessage = new ErrorMessageBlock(FeatureResources.ProductSetupInvalidIPAdress);
            throw new SetupTaskException("No valid ipadress");
        }
    }

    private void SetParametersForDiscoveredProduct(OneApp.Application.Models.ProductSetup.SetupParameters parameters, DiscoveredProduct discoveredProduct, OneApp.Application.Models.ProductSetup.SetupExecutionContext executionContext)
    {
        // The null-conditional on Setup means a product type without setup info yields a null
        // category, which counts as not a Google setup and throws.
        var setupCategory = Factories.ProductTypeFactory.GetProductTypeByDiscoveredProduct(discoveredProduct).Setup?.SingleTypeSetupCategory;
        if (setupCategory != null && IsGVAProductType(setupCategory.Value))
        {
            PrepareNextPhase(parameters, discoveredProduct, executionContext);
        }
        else
        {          
            ErrorMessage = new ErrorMessageBlock(FeatureResources.FindProductByIPProductIsNotGVA);
            throw new SetupTaskException("Product setup is not a GVA setup");
        }
    }

    private bool IsGVAProductType(SetupCategory setupCategory)
    {
        // Five categories count as Google voice assistant setups. Any other category fails the
        // lookup, even one that is a valid setup category.
        return setupCategory is SetupCategory.GoogleSetup or 
                                SetupCategory.GoogleUpdate or
                                SetupCategory.GoogleReconnect or
                                SetupCategory.GoogleSetupAndCastNotSupported or
                                SetupCategory.GoogleVoiceAssistantUpdateAndSetup ? true : false;
    }

    private void PrepareNextPhase(OneApp.Application.Models.ProductSetup.SetupParameters parameters, DiscoveredProduct discoveredProduct, OneApp.Application.Models.ProductSetup.SetupExecutionContext executionContext)
    {
        var productType = Factories.ProductTypeFactory.GetProductTypeByDiscoveredProduct(discoveredProduct);

        // These fields are set before the item-number check so that every branch below leaves the
        // parameters describing the discovered product.
        parameters.DiscoveryMethod = DiscoveryMethod.DiscoveredProduct;
        parameters.DiscoveredProduct = discoveredProduct;
        parameters.ProductSetup = productType.Setup;
        parameters.SetupCategory = productType.Setup?.SingleTypeSetupCategory;

        _logger.Info($"Find Product by data name {discoveredProduct.FriendlyName} service name {discoveredProduct.ServiceName} ip {discoveredProduct.IpAddress} item number {discoveredProduct.ItemNumber} type number {discoveredProduct.TypeNumber}");

        var itemNumberCapabilities = productType.Capabilities.SetupCapabilities.ItemNumberCapabilities;
        // Item-number override: when the type requires an item-number check and the product's
        // ItemNumber is among the listed values, the category becomes
        // GoogleVoiceAssistantUpdateAndSetup whatever the type's own category is. A null
        // ItemNumbers makes the comparison null, which counts as no match.
        if (itemNumberCapabilities.RequireItemNumberCheck && itemNumberCapabilities.ItemNumbers?.Values.Contains(discoveredProduct.ItemNumber) == true)
        {
            _logger.Info($"Change setup to {SetupCategory.GoogleVoiceAssistantUpdateAndSetup}");
           
            parameters.DiscoveryMethod = DiscoveryMethod.DiscoveredProduct;
            parameters.DiscoveredProduct = discoveredProduct;
            parameters.ProductSetup = productType.Setup;
            parameters.SetupCategory = SetupCategory.GoogleVoiceAssistantUpdateAndSetup;

            executionContext.NextPhase = Core.Models.ProductSetup.ProductSetupPhaseTypes.GoogleVoiceAssistantUpdateAndSetup;

            return;
        }

        // Example: a type whose category is GoogleReconnect and whose item number is not listed
        // goes to GoogleVoiceAssistantSetup, while a GoogleSetup type falls through to the
        // update-and-setup phase below.
        if(parameters.SetupCategory == SetupCategory.GoogleReconnect)
        {
            executionContext.NextPhase = Core.Models.ProductSetup.ProductSetupPhaseTypes.GoogleVoiceAssistantSetup;
            return;
        }

        executionContext.NextPhase = Core.Models.ProductSetup.ProductSetupPhaseTypes.GoogleVoiceAssistantUpdateAndSetup;
        return;
    }
}
