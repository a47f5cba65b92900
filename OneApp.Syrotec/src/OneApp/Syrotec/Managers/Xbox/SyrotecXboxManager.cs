/*
 * Gives the app the Xbox status and the pairing, connect and disconnect commands through the
 * product's XboxApi, and re-raises that API's status events. Each member first checks
 * IsXboxSupported and then checks that XboxApi is non-null. If either check fails, reads return
 * NotConnected with Unknown pairing and commands return false. OnLoad and CleanUp attach and
 * remove one handler, and InitAsync pushes the current status once so subscribers get a value at
 * start-up.
 */
#nullable enable
using System;
using System.Threading.Tasks;
using OneApp.Syrotec.Api.Xbox;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Xbox;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Logging;

namespace OneApp.Syrotec.Managers.Xbox
{
    public class SyrotecXboxManager : PortableAudioProductManagerBase, IProductXboxManager
    {
        public event EventHandler<XboxStatus>? XboxStatusChanged;
        
        /// <summary>
        /// Comparing with true turns a null anywhere in the chain (no Syrotec product, no product
        /// type, no portable capabilities) into false.
        /// </summary>
        public bool IsXboxSupported => BaldwinProduct?.ProductType?.Capabilities.PortableAudioCapabilities?.SupportsXbox == true;

        public XboxStatus XboxStatus
        {
            get
            {
                if (IsXboxSupported)
                {
                    // The getter only reads a cached result that has already succeeded. A lookup
                    // that is still pending or has failed falls through to the default instead of
                    // blocking.
                    if (BaldwinProduct?.XboxApi != null && BaldwinProduct.XboxApi.XboxStatus.Result.IsSuccess == true)
                    {
                        return BaldwinProduct.XboxApi.XboxStatus.Result.Value;
                    }
                }

                // Same default as GetXboxStatusAsync, so both paths report an unsupported or
                // unreachable product the same way.
                return new XboxStatus(XboxConnectStatus.NotConnected, XboxPairStatus.Unknown);
            }
        }

        private SyrotecPortableAudioProduct? BaldwinProduct => PortableProduct as SyrotecPortableAudioProduct;

        public async Task<XboxStatus> GetXboxStatusAsync()
        {
            if (IsXboxSupported)
            {
                if (BaldwinProduct?.XboxApi != null)
                {
                    // Unlike the property, this fetches the status from the API asynchronously
                    // instead of reading the cached block.
                    return await BaldwinProduct.XboxApi.GetXboxStatusAsync();
                }
            }

            return new XboxStatus(XboxConnectStatus.NotConnected, XboxPairStatus.Unknown);
        }

        public async Task<bool> StartXboxPairingAsync()
        {
            if (IsXboxSupported)
            {
                if (BaldwinProduct?.XboxApi != null)
                {
                    return await BaldwinProduct.XboxApi.EnterPairingMode();
                }
            }

            return false;
        }

        public async Task<bool> StartXboxConnectionAsync()
        {
            if (IsXboxSupported)
            {
                if (BaldwinProduct?.XboxApi != null)
                {
                    return await BaldwinProduct.XboxApi.ConnectToXboxAsync();
                }
            }

            return false;
        }

        public async Task<bool> StartXboxDisconnectionAsync()
        {
            if (IsXboxSupported)
            {
                if (BaldwinProduct?.XboxApi != null)
                {
                    return await BaldwinProduct.XboxApi.DisconnectXboxAsync();
                }
            }

            return false;
        }

        protected override void OnLoad()
        {
            if (IsXboxSupported)
            {
                if (BaldwinProduct?.XboxApi != null)
                {
                    BaldwinProduct.XboxApi.XboxStatusChanged += OnXboxStatusChanged;
                }
            }
        }

        protected override void CleanUp()
        {
            if (IsXboxSupported)
            {
                if (BaldwinProduct?.XboxApi != null)
                {
                    BaldwinProduct.XboxApi.XboxStatusChanged -= OnXboxStatusChanged;
                }
            }
        }

        protected override async Task InitAsync()
        {
            if (IsXboxSupported)
            {
                if (BaldwinProduct?.XboxApi != null)
                {
                    // Awaits the cached status block and sends its value through the live-update
                    // handler, so XboxStatusChanged fires once at start-up.
                    OnXboxStatusChanged(this, (await BaldwinProduct.XboxApi.XboxStatus.ValueTask).Value);
                }
            }
        }

        private void OnXboxStatusChanged(object? sender, XboxStatus data)
        {
            // Re-raises with this manager as the sender, whatever object raised the original
            // event.
            XboxStatusChanged?.Invoke(this, data);
        }
    }
}
