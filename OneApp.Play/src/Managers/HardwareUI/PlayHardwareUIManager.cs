/*
 * Reads and writes a portable audio product's gesture customisation through its hardware UI
 * property. Each public call first checks the product type's capability flag, then casts the base
 * class's PortableProduct to the Play product. If either check fails, the read returns an empty
 * HardwareUIData and the write returns false, without throwing. InitAsync reads the property's
 * current value once and only logs whether that read succeeded.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Play.Api.Gestures;
using OneApp.Play.Interfaces;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Logging;

namespace OneApp.Play.Managers.HardwareUI
{
    public class PlayHardwareUIManager : PortableAudioProductManagerBase, IPlayHardwareUIManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayHardwareUIManager));
        private readonly ProductInfo _productInfo;
        private readonly ProductType _productType;

        public PlayHardwareUIManager(ProductInfo productInfo, ProductType productType)
        {
            _productInfo = productInfo;
            _productType = productType;
        }

        public bool IsSupported => _productType.Capabilities.PortableAudioCapabilities.SupportsGestureCustomisation;

        /// <summary>
        /// Null when the base product is absent or is not a Play product; the null-conditional
        /// accesses below depend on this.
        /// </summary>
        private PlayPortableAudioProduct PlayProduct => PortableProduct as PlayPortableAudioProduct;

        public async Task<HardwareUIData> GetCurrentGestureAsync(CancellationToken token = default)
        {
            if (IsSupported)
            {
                var playProduct = PlayProduct?.HardwareUIProperty;
                if (playProduct != null)
                {
                    // The first await obtains the read operation and the second its result. A
                    // failed result falls through to the empty default.
                    var result = await (await playProduct.ReadValueAsync(token)).ValueTask;
                    if (result.IsSuccess)
                    {
                        return result.Value;
                    }
                }
            }
            return new HardwareUIData();
        }

        public async Task<bool> SetGestureAsync(HardwareUIData data)
        {
            if (IsSupported)
            {
                var playProduct = PlayProduct?.HardwareUIProperty;
                if (playProduct != null)
                {
                    // A new, non-cancelled token is passed, so the caller cannot cancel this
                    // write.
                    return await playProduct.WriteAsync(data, new CancellationToken(false));
                }
            }
            return false;
        }

        protected override async Task InitAsync()
        {
            if (IsSupported)
            {
                var playProduct = PlayProduct?.HardwareUIProperty;
                if (playProduct != null)
                {
                    // Awaits the property's cached Value instead of calling ReadValueAsync. The
                    // outcome is only logged and is not returned or stored.
                    var result = await playProduct.Value.ValueTask;
                    if (result.IsSuccess)
                    {
                        _logger.Info("First reading ok");
                    }
                    else
                    {
                        _logger.Info("First reading failed");
                    }
                }
            }
        }
    }
}
