using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Dratedex.Interfaces;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Shape;
using OneApp.Dratedex.Managers.Sound;
using OneApp.Logging;
using OneApp.Utilities.Extensions;

namespace OneApp.Dratedex.Managers
{
    /// <summary>
    /// Jalnoro shape manager class.
    /// </summary>
    public class JalnoRoShapeManager : IJalnoRoShapeManager
    {
        #region Private Fields

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(JalnoRoShapeManager));

        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<IProductCloudConnector> _productCloudConnector;
        private readonly Lazy<ISoundManager> _soundManager;
        private (IProduct, ISoundWallAdapter) _soundwallInterfaceCache;

        #endregion Private Fields

        #region Public Events

        /// <inheritdoc />
        public event EventHandler<(ShapeTile, bool)> ToneActiveEvent;

        #endregion Public Events

        #region Public Class Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JalnoRoShapeManager"/> class.
        /// </summary>
        /// <param name="repository">Repository for accessing Telvero cloud client.</param>
        /// <param name="productCloudConnector">Product cloud connector.</param>
        /// <param name="soundManager">Sound manager for accessing dratedex.</param>
        public JalnoRoShapeManager(Lazy<IRepository> repository, Lazy<IProductCloudConnector> productCloudConnector, Lazy<ISoundManager> soundManager)
        {
            _repository = repository.ThrowIfParameterIsNull(nameof(repository));
            _productCloudConnector = productCloudConnector.ThrowIfParameterIsNull(nameof(productCloudConnector));
            _soundManager = soundManager.ThrowIfParameterIsNull(nameof(soundManager));
        }

        #endregion Public Class Constructors

        #region Private Properties

        private IRepository Repository => _repository.Value;
        private IProductCloudConnector ProductCloudConnector => _productCloudConnector.Value;
        private ISoundManager SoundManager => _soundManager.Value;

        #endregion Private Properties

        #region Public Logic

        /// <inheritdoc />
        public async Task<SoundWallInformation> ObtainSoundWallStatusAsync(IProduct product)
        {
            var soundwallInterface = product is Api.IBnrCapableProduct ? await this.GetSoundwallInterfaceAsync(product) : null;
            return soundwallInterface is null ? null : await soundwallInterface.GetInfoFromProductAsync();
        }

        /// <inheritdoc />
        public async Task<bool> IsAlreadyConfiguredAsync(IProduct product)
        {
            // Any other product type is reported as not configured without contacting the device.
            if (!product.ProductType.Equals(ProductTypeFactory.AllProducts.JalnoRoShape))
            {
                _logger.Info($"Product is not a JalnoRo Shape. Default to IsAlreadyConfigured = false");
                return false;
            }
            var soundwallInterface = await this.GetSoundwallInterfaceAsync(product);

            var info = await soundwallInterface.GetInfoFromProductAsync();
            return info.Status == SoundWallStatus.Complete;
        }

        /// <inheritdoc />
        public async Task<ShapeProductStatus> GetShapeStatusAsync(IProduct product)
        {
            if (!product.ProductType.Equals(ProductTypeFactory.AllProducts.JalnoRoShape))
            {
                _logger.Info($"Product is not a JalnoRo Shape. Return empty status");
                // Non-Shape products get an NA status with zero and null details instead of an
                // exception.
                return new ShapeProductStatus(new SoundWallInformation(SoundWallStatus.Unknown, null, null), 0, null, null);
            }
            var shapeInterface = await this.GetSoundwallInterfaceAsync(product);

            // low level api call to shape, note that this will not return any info about configuration itself, just status and wanted variables
            var productStatus = await shapeInterface.GetSoundwallProductStatusAsync();

            // status return says configuration OK -> this also means that we have now information about current configuration on shape
            if (productStatus.SoundWallStatus == SoundWallStatus.Complete)
            {

                // we ask information from the cloud
                _logger.Info($"Contacting cloud for obtaining active shape configuration for {product}");
                var config = await Repository.GetShapeConfigurationFromProductAsync(product);

                // if the request is !successful we still return the value so we can at least know that we were able to get the "active configuration" from 
                // the shape itself, but we don't know if this configuration was created by us or bifrost
                
                // extend has production status / wanted system states
                productStatus = productStatus.WithConfigurationInformation(config);
            }

            _logger.Info($"Returning jalnoro shape info: {productStatus}");
            return productStatus;
        }

        /// <inheritdoc />
        public async Task<bool> SetToneOnTileAsync(IProduct product, ShapeTile tile, bool activate)
        {
            var soundAdapter = await this.GetSoundwallInterfaceAsync(product);

            // The event fires before the device call, so listeners are notified even if setting
            // the tone fails.
            ToneActiveEvent?.Invoke(this, (tile, activate));

            return await soundAdapter.SetTestToneAsync(tile, activate);
        }

        /// <summary>
        /// Caches only the most recently requested product, compared by reference. Asking for a
        /// different product replaces the cache, and the next request for the earlier product
        /// creates a new adapter.
        /// </summary>
        public async Task<ISoundWallAdapter?> GetSoundwallInterfaceAsync(IProduct product)
        {
            if (_soundwallInterfaceCache.Item1 == product)
            {
                return _soundwallInterfaceCache.Item2;
            }
            ISoundWallAdapter? shapeInterface = null;

            var configApi = SoundManager.GetSoundWallSetup(product);
            if (await configApi.IsSupportedAsync().ConfigureAwait(false)) {
                shapeInterface = new DratedexSoundWall(configApi, _logger);
            }
            
            // it's not a shape speaker
            if (shapeInterface is null)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
            
                // When the sound wall setup is unsupported, the method falls back to the digital
                // speaker adapter. This means the result is never null in practice.
                shapeInterface = new DratedexDigitalSpeaker(SoundManager.GetDigitalPowerlinkSetup(product)); 
            }

            if (shapeInterface is not null)
            {
                _soundwallInterfaceCache = (product, shapeInterface);
            }

            return shapeInterface;
        }

        /// <inheritdoc />
        public async Task<SoundWallStatusInfo> WaitForSoundWallStatusAsync(IProduct product, TimeSpan timeout, CancellationToken cancellationToken, Predicate<SoundWallStatus> returnCondition)
        {
            SoundWallStatusInfo info = new();
            var soundwallSetupApi = await GetSoundwallInterfaceAsync(product);
            if (soundwallSetupApi is null)
            {
                throw new Exception("Could not obtain a valid soundwall interface");
            }
            // The deadline is fixed when the call starts. Because the timeout is checked only
            // after a poll, the wait can overrun it by up to one poll cycle.
            var latestEndTime = DateTime.UtcNow.Add(timeout);
            while (!cancellationToken.IsCancellationRequested)
            {
                // poll the phase from the tvc
                _logger.Info("Polling the product for configuration status");
                // Waits two seconds before each poll, including the first one. Cancellation during
                // the delay throws instead of returning the NA result below.
                await Task.Delay(TimeSpan.FromSeconds(2), cancellationToken);
                var response = await soundwallSetupApi.GetInfoFromProductAsync();

                // check if we've either timed out or phase is as expected
                if (returnCondition(response.Status))
                {
                    _logger.Info($"Product reached the acceptable state of {response}");
                    info.Information = response;
                    return info;
                }

                if (DateTime.UtcNow > latestEndTime)
                {
                    _logger.Info($"Waited too long for speaker to reach desired state. Final state was {response}");
                    info.Information = response;
                    info.DidTimeOut = true;
                    return info;
                }
                // if neither then continue polling
            }
            // if we exit because of cancellation we must return this information to the caller
            _logger.Info($"Cancelled wait for speaker state.");
            // Reaching this point means cancellation was seen at the top of the loop. The caller
            // receives NA with DidTimeOut left false.
            info.Information = new SoundWallInformation(SoundWallStatus.Unknown);
            return info;
        }

        #endregion Public Logic
    }
}
