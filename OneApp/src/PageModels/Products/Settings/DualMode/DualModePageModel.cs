/*
 * Shows four dual-mode switches for one product found from a jabber id. It fills the switches from
 * the product's dual-mode options during initialization. Each toggle writes the switch value back
 * to the product in the background and publishes an analytics message. The product is resolved
 * once and kept in _product for the toggle handlers. If the product or its DualMode is null, the
 * switches stay off and toggling them does nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Syrotec;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.DualMode;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using Buttons = OneApp.Interfaces.Buttons;

namespace OneApp.PageModels.Products.Settings.DualMode
{
    public class DualModePageModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Navigation parameters must contain the jabber id under this literal key.
        /// </summary>
        public const string JabberIdParameterKey = "JabberIdParameterKey";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DualModePageModel));

        private readonly IProductList _productList;
        private readonly ITinyMessengerHub _messengerHub;

        /// <summary>
        /// Set in OnViewInitializedAsync. Until then it is null, and each toggle handler then does
        /// nothing.
        /// </summary>
        private Core.Interfaces.IProduct _product;

        public DualModePageModel(IProductList productList, 
          ITinyMessengerHub messengerHub)
        {
            _productList = productList;
            _messengerHub = messengerHub;

            PageTitle = Strings.FeatureResources.ProductSupportDualModeTitle;

            // Each switch starts off. Its ToggledCommand receives the cell itself, and the handler
            // writes whatever Value the cell holds when the command runs.
            AutoConnectDongle = new SwitchActionCellViewModel(Strings.FeatureResources.ProductControlDualModeAutoConnectDongle, false)
            {
                ToggledCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<SwitchActionCellViewModel>(SetAutoConnectDongle)
            };

            AutoConnectBluetooth = new SwitchActionCellViewModel(Strings.FeatureResources.ProductControlDualModeAutoConnect, false)
            {
                ToggledCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<SwitchActionCellViewModel>(SetAutoConnectBluetooth)
            };

            DoNotDisturbInCall = new SwitchActionCellViewModel(Strings.FeatureResources.ProductControlDualModeDontDisturb, false)
            {
                ToggledCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<SwitchActionCellViewModel>(SetDoNotDisturbInCall)
            };

            MuteWhenInCall = new SwitchActionCellViewModel(Strings.FeatureResources.ProductControlDualModeAutoMute, false)
            {
                ToggledCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<SwitchActionCellViewModel>(SetMuteWhenInCall)
            };
        }

        public SwitchActionCellViewModel AutoConnectDongle { get; }
        public SwitchActionCellViewModel AutoConnectBluetooth { get; }
        public SwitchActionCellViewModel DoNotDisturbInCall { get; }
        public SwitchActionCellViewModel MuteWhenInCall { get; }
        
        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // Unlike the diagnostics page, this uses the dictionary indexer, so a missing key
            // throws instead of returning a default value.
            var jabberId = parameters[JabberIdParameterKey];
            _product = _productList.ResolveByJabberId(jabberId);
            if (_product?.DualMode != null)
            {
                // All four switches are set from a single options read. If the product or its
                // DualMode is null, the switches keep their false defaults.
                var settings = await _product.DualMode.GetOptionsAsync();

                AutoConnectDongle.Value = settings.AutoConnectDongle;
                AutoConnectBluetooth.Value = settings.AutoConnectBluetooth;
                DoNotDisturbInCall.Value = settings.DoNotDisturb;
                MuteWhenInCall.Value = settings.AutoMute;
            }
        }

        private void SetAutoConnectDongle(SwitchActionCellViewModel viewModel)
        {
            if (_product?.DualMode != null)
            {
                // The write is started but not awaited. A failure only reaches the logging
                // callback, and the switch is not reverted.
                BackgroundTask.RunNonBlocking(_product.DualMode.AutoConnectDongle.WriteAsync(viewModel.Value),
                    e => _logger.Error(e, $"Failed writing AutoConnectDongle: {e.Message}"));

                // The analytics message is published right after the write starts, without waiting
                // for its result.
                _messengerHub.Publish(GenericControlsAnalyticsMessage.CreateAutoConnectBluetoothMessage(_product.ProductInfo, viewModel.Value));
            }
        }

        private void SetAutoConnectBluetooth(SwitchActionCellViewModel viewModel)
        {
            if (_product?.DualMode != null)
            {
                BackgroundTask.RunNonBlocking(_product.DualMode.AutoConnectBluetooth.WriteAsync(viewModel.Value),
                    e => _logger.Error(e, $"AutoConnectBluetooth write failed: {e.Message}"));

                _messengerHub.Publish(GenericControlsAnalyticsMessage.CreateAutoConnectBluetoothMessage(_product.ProductInfo, viewModel.Value));
            }
        }

        private void SetDoNotDisturbInCall(SwitchActionCellViewModel viewModel)
        {
            if (_product?.DualMode != null)
            {

                // The same non-blocking write and error logging pattern is applied to the
                // DoNotDisturb setting.
                BackgroundTask.RunNonBlocking(_product.DualMode.DoNotDisturb.WriteAsync(viewModel.Value),
                    e => _logger.Error(e, $"DoNotDisturb write failed: {e.Message}"));

                _messengerHub.Publish(GenericControlsAnalyticsMessage.CreateDoNotDisturbMessage(_product.ProductInfo, viewModel.Value));
            }
        }

        private void SetMuteWhenInCall(SwitchActionCellViewModel viewModel)
        {
            if (_product?.DualMode != null)
            {
                // The AutoMute write follows the same pattern, and its analytics message comes
                // from CreateAutoMuteGamingMessage.
                BackgroundTask.RunNonBlocking(_product.DualMode.AutoMute.WriteAsync(viewModel.Value),
                    e => _logger.Error(e, $"AutoMute write failed: {e.Message}"));

                _messengerHub.Publish(GenericControlsAnalyticsMessage.CreateAutoMuteGamingMessage(_product.ProductInfo, viewModel.Value));
            }
        }
    }
}
