/*
 * Adds both speakers of a stereo pair to the user's account during product setup and writes
 * matching pairing settings into each speaker's cloud configuration. The component is skipped
 * unless the product type supports the stereo-pair capability. Otherwise the speaker-link role of
 * the product being set up picks the path. A secondary finds its primary among Bonjour-discovered
 * products. A primary asks for its secondaries and adds each one not already in the product list.
 * Both paths end in AddProductToAccountAsync, and cloud configuration is written only after the
 * adds succeed, with the outcome recorded on parameters.SetupPair.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.Common;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Services.Creation;
using OneApp.Core.Services.Loading;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Strings;
using OneApp.Utilities.Factories;
using System;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Bones;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Product.ChannelSound;
using OneApp.Core.Models;
using OneApp.Utilities.Extensions;
using System.Collections.Generic;
using OneApp.Core.Interfaces.Networking.Bonjour;
using System.Linq;
using OneApp.Utilities;
using OneApp.Cloud.Extensions;
using OneApp.Core.Interfaces.Networking;
using System.Collections.Immutable;
using OneApp.Core.Models.Product.ProductInformation;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Account;

/// <summary>
/// The outcome is reported through parameters.SetupPair (PairAdded and PrimaryProduct) rather than
/// through a value set by OnExecuteAsync.
/// </summary>
public class AddPairedProductTask : SetupTask<bool>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("AddPairedProductTask");

    private readonly IProductList _productList;
    private readonly IConnectedAudioInfoManager _connectedAudioInfoManager;
    private readonly IProductDiscoveryManager _productDiscoveryManager;
    private readonly IAccountManager _accountManager;
    private readonly IRepository _repository;

    public AddPairedProductTask(IAppLoader appLoader,
        IProductList productList,
        IConnectedAudioInfoManager connectedAudioInfoManager,
        IProductDiscoveryManager productDiscoveryManager,
        IAccountManager accountManager,
        IRepository repository) : base(appLoader)
    {
        _productList = productList;
        _connectedAudioInfoManager = connectedAudioInfoManager;
        _productDiscoveryManager = productDiscoveryManager;
        _accountManager = accountManager;
        _repository = repository;
    }
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // Marking the component skipped lets setup continue without adding anything for products
        // that cannot form this kind of pair.
        if (!parameters.Product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair)
        {
            executionContext.SkipCurrentComponent = true;
            return;
        }

        await AddPrimarySecondaryProductsAsync(parameters);
    }

    private async Task AddPrimarySecondaryProductsAsync(SetupParameters parameters)
    {
        _logger.Info("Adding a pair to the account");

        if (parameters.Product == null)
        {
            _logger.Warn("Unabled to add secondary product");
            return;
        }

        // The role is read from the device over its speaker link. A null result, or a role that is
        // neither Primary nor Secondary, matches no branch, and the method ends with SetupPair
        // untouched.
        var productRole = await parameters.Product.SpeakerLink.GetSpeakerRoleAsync();

        if (productRole is { Role: SpeakerLinkRole.Secondary })
        {
            _logger.Info("Product in execution context is a secondary");

            string primarySerialNumber = await parameters.Product.SpeakerLink.GetPrimarySpeakerAsync();

            _logger.Info($"Primary SN={primarySerialNumber}");

            // Only products currently seen through Bonjour can be matched. If the primary's serial
            // is not among them, nothing is added and PairAdded keeps whatever value it had
            // before.
            var discoveredProducts = _productDiscoveryManager.DiscoveredBonjourProducts;

            if (discoveredProducts

                .FirstOrDefault(x => x.Serial == primarySerialNumber) is { } primaryProduct)
            {
                _logger.Info($"Primary Type={primaryProduct.ProductType}");

                // Passing parameters lets the shared add routine store the added primary in
                // SetupPair.PrimaryProduct.
                var addResult = await AddPrimaryToAccountAsync(primaryProduct, parameters);

                bool primaryAddResult = addResult.Item1;

                parameters.SetupPair.PairAdded = primaryAddResult;

                // Item2 is the resolved ProductInfo. It is null only when resolution failed, and
                // then Item1 is false as well.
                if (primaryAddResult && addResult.Item2 != null)
                {
                    // The stored cloud setup is loaded first, so only role, channel and pairing
                    // fields are overwritten and any other stored settings are kept. A fresh
                    // configuration is used when nothing is stored.
                    var currentPrimary = await _repository.GetDeviceSetupAsync(addResult.Item2.Serial)
                                          ?? new DeviceCloudConfiguration();

                    currentPrimary.Role = SpeakerLinkRole.Primary.ToCloud();
                    currentPrimary.Channel = productRole.Channel.OtherChannel().ToCloud();   //Opposite channel of the secondary

                    // The primary's secondary list is replaced with a single entry, the serial of
                    // the product being set up.
                    currentPrimary.Secondaries = parameters.Product.ProductInfo.Serial.ToEnumerable().ToList();

                    addResult.Item2.UpdateDeviceCloudConfiguration(currentPrimary);

                    var currentSelf = await _repository.GetDeviceSetupAsync(parameters.ProductInfo.Serial)
                                      ?? new DeviceCloudConfiguration();
                    
                    currentSelf.Role = SpeakerLinkRole.Secondary.ToCloud();
                    // The secondary keeps the channel its speaker link reported, while the primary
                    // above took the other one.
                    currentSelf.Channel = productRole.Channel.ToCloud();
                    currentSelf.Primary = primaryProduct.Serial;

                    parameters.ProductInfo.UpdateDeviceCloudConfiguration(currentSelf);

                    _logger.Info($"Config for primary: {currentPrimary}");
                    _logger.Info($"Config for secondaries: {currentSelf}");
                }
            }
        }
        else if (productRole is { Role: SpeakerLinkRole.Primary })
        {
            _logger.Info("Product in execution context is a primary");

            var secondaryProducts = await parameters.Product.SpeakerLink.GetSpeakerLinkSecondariesAsync();

            // A null or empty secondary list leaves SetupPair untouched.
            if (secondaryProducts?.Any() == true)
            {
                List<bool> results = new List<bool>();
                var secondaryProductInfos = new List<ProductInfo>();

                foreach (var secProduct in secondaryProducts)
                {
                    // A secondary whose serial already matches a product in the list is not added
                    // again. It adds no entry to results and none to secondaryProductInfos, so it
                    // gets no configuration update in the loop below.
                    if (!_productList.Products.Any(x =>
                            x.ProductInfo.Serial.Equals(secProduct.SerialNumber)))
                    {
                        _logger.Info($"Secondary SN={secProduct.SerialNumber}");

                        var result = await AddSecondaryToAccountAsync(secProduct);

                        results.Add(result.Item1);
                        
                        if(result.Item2 != null)
                        {
                            secondaryProductInfos.Add(result.Item2);
                        }
                    }
                }

                // An empty results list counts as success. For example, if every secondary was
                // already listed, Contains(false) is false and the pair is marked added. Results
                // of [true, false] give false.
                bool allSecondariesAdded = !results.Contains(false);

                // The current product is recorded as the primary whether or not the secondaries
                // were added.
                parameters.SetupPair.PrimaryProduct = parameters.Product;
                parameters.SetupPair.PairAdded = allSecondariesAdded;

                if (allSecondariesAdded)
                {
                    var currentSelf = await _repository.GetDeviceSetupAsync(parameters.ProductInfo.Serial)
                                      ?? new DeviceCloudConfiguration();

                    currentSelf.Role = SpeakerLinkRole.Primary.ToCloud();
                    currentSelf.Channel = productRole.Channel.ToCloud();
                    // Every serial reported by the speaker link is listed here, including
                    // secondaries skipped above because they were already in the product list.
                    currentSelf.Secondaries = secondaryProducts.Select(x => x.SerialNumber).ToList();

                    parameters.ProductInfo.UpdateDeviceCloudConfiguration(currentSelf);

                    _logger.Info($"Config for primary: {currentSelf}");

                    foreach (var secondary in secondaryProductInfos)
                    {
                        var currentSecondary = await _repository.GetDeviceSetupAsync(secondary.Serial)
                                          ?? new DeviceCloudConfiguration();

                        currentSecondary.Role = SpeakerLinkRole.Secondary.ToCloud();
                        // Each newly added secondary takes the channel opposite to the primary's.
                        currentSecondary.Channel = productRole.Channel.OtherChannel().ToCloud();
                        currentSecondary.Primary = parameters.Product.ProductInfo.Serial;

                        secondary.UpdateDeviceCloudConfiguration(currentSecondary);

                        _logger.Info($"Config for secondaries: {currentSecondary}");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a discovery record from speaker-link data, so a secondary goes through the same
    /// resolve-and-add path as a Bonjour-found product. The only caller passes no parameters, so no
    /// PrimaryProduct is recorded for secondaries.
    /// </summary>
    private async Task<Tuple<bool, ProductInfo>> AddSecondaryToAccountAsync(
        SpeakerLinkSecondary secProduct,
        SetupParameters parameters = null)
    {
        Logger.Info($"Attempt to add secondary with baseurl: {secProduct.BaseUrl}");

        // The Jabber ID is built from the secondary's serial number. BaseUrl is used as the IP
        // address, and the HTTP port is fixed at 80.
        var jabberId = new JabberId(string.Empty, string.Empty, secProduct.SerialNumber, "products.speakervendor.example", null).ToString();

            var discoveredProduct = new DiscoveredProduct
            {
                JabberId = jabberId,
                IpAddress = secProduct.BaseUrl,
                FriendlyName = $"Secondary-{secProduct.SerialNumber}",
                HttpPort = 80,
            };
        
        return await AddProductToAccountAsync(discoveredProduct, false, parameters);
    }

    private async Task<Tuple<bool, ProductInfo>> AddPrimaryToAccountAsync(
        IDiscoveredProduct discoveredProduct,
        SetupParameters parameters)
    {
        Logger.Info($"Attempt to add primary: {discoveredProduct.IpAddress}");
        return await AddProductToAccountAsync(discoveredProduct, true, parameters);
    }

    /// <summary>
    /// Returns (false, null) when device info cannot be resolved, (false, info) when the product
    /// list returns no product for the add, and (true, info) on success.
    /// </summary>
    private async Task<Tuple<bool, ProductInfo>> AddProductToAccountAsync(
        IDiscoveredProduct discoveredProduct,
        bool isPrimary,
        SetupParameters parameters)
    {
        var productInfo = await _connectedAudioInfoManager.ResolveDeviceInfoAsync(discoveredProduct, true);

        if (productInfo == null)
        {
            Logger.Warn("Not able to resolve product info based on " + discoveredProduct.IpAddress);
            return new Tuple<bool, ProductInfo>(false, null);
        }

        // A product already on another account is added as ExternalOwner, and any other product as
        // Owner. A failure of the lookup raises SetupTaskException out of the whole task instead
        // of returning false.
        bool alreadyExists = (await IsOnAnotherAccountAsync(productInfo));
        productInfo.Relation = alreadyExists ? DeviceRelation.ExternalOwner : DeviceRelation.Owner;

        var resultProd = await _productList.AddDeviceToAccountAsync(productInfo);

        if (resultProd != null)
        {
            if (isPrimary)
            {
                if (parameters != null)
                {
                    // Only the primary path records the added product. The product list's result
                    // is stored, not the resolved ProductInfo.
                    parameters.SetupPair.PrimaryProduct = resultProd;
                }
            }

            return new Tuple<bool, ProductInfo>(true, productInfo);
        }
        else
        {
            return new Tuple<bool, ProductInfo>(false, productInfo);
        }
    }
    /// <summary>
    /// Any failure of the account lookup sets the task's ErrorMessage to a connection-failed
    /// message and is rethrown as SetupTaskException, with the original exception kept as the inner
    /// one.
    /// </summary>
    private async Task<bool> IsOnAnotherAccountAsync(ProductInfo productInfo)
    {
        try
        {
            return await _accountManager.ExistsOnAnotherAccountAsync(productInfo);
        }
        catch (Exception ex)
        {
            ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
            Logger.Warn($"Could not check if product existed on another account. Error message: {ErrorMessage}");
            throw new SetupTaskException("Failed to check if the product was on another account", ex);
        }
    }
}
