/*
 * Switch link that mirrors the product's adaptive noise cancelling state. A background read sets
 * the switch from the current ANC mode through SetValueWithoutInvokingChanges. When the user
 * toggles the switch, it writes Auto for on and Off for off. The read starts once per load or
 * online transition. A flag guards it, and unload and going offline reset that flag so the next
 * load or reconnect reads again. Read and write failures are logged and not rethrown.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.ANC;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductControlAdaptiveANCLinkViewModel : ProductControlSwitchLinkBaseViewModel
    {
        /// <summary>
        /// True once a read has been started, not when it has finished. It keeps OnLoad and
        /// OnProductChangedToOnline from both starting a read for the same connection.
        /// </summary>
        private bool _isLinkInitialised;

        public ProductControlAdaptiveANCLinkViewModel(Core.Interfaces.IProduct product) : base(FeatureResources.ProductControlAdvancedAncAdaptiveToggle, product)
        {

        }

        public override void OnLoad()
        {
            if (Product.IsConnected && !_isLinkInitialised)
            {
                BackgroundTask.RunNonBlocking(GetAdaptiveANCValueAsync(), exception => { _logger.Error(exception, "Failed to get adaptive anc value"); });
                _isLinkInitialised = true;
            }

            // Subscribed after starting the read; a value set by that read does not reach the
            // handler.
            ValueChanged += AdaptiveANCValueChanged;

            base.OnLoad();
        }

        public override void OnUnload()
        {
            _isLinkInitialised = false;
            ValueChanged -= AdaptiveANCValueChanged;
            base.OnUnload();
        }

        public override void OnProductChangedToOnline()
        {
            if (!_isLinkInitialised)
            {
                BackgroundTask.RunNonBlocking(GetAdaptiveANCValueAsync(), exception => { _logger.Error(exception, "Failed to get adaptive anc value"); });
                _isLinkInitialised = true;
            }

            base.OnProductChangedToOnline();
        }

        public override void OnProductChangedToOffline()
        {
            _isLinkInitialised = false;
            base.OnProductChangedToOffline();
        }

        private async void AdaptiveANCValueChanged(object sender, bool e)
        {
            try
            {
                // Any mode other than Auto shows as off, but switching off always writes Off, not
                // the mode that was read.
                await Product.AncTransparency.SetAncModeAsync(Value ? AncMode.Auto : AncMode.Off);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failed to set adaptive anc mode");
            }
        }
        private async Task GetAdaptiveANCValueAsync()
        {
            // Checked again here because the online path starts a read without testing
            // IsConnected. When the product is disconnected, the switch keeps its previous value.
            if (Product.IsConnected)
            {
                AncMode ancMode = await Product.AncTransparency.AncMode;
                SetValueWithoutInvokingChanges(ancMode == AncMode.Auto);
            }
        }
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlAdaptiveANCLinkViewModel));
    }
}
