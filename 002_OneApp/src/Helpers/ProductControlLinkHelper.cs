using OneApp.Core.Models.ProductControl;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links;
using System;

namespace OneApp.Helpers
{
    public static class ProductControlLinkHelper
    {
        /// <summary>
        /// Every link type maps to its own view model. An unlisted value throws a plain Exception,
        /// so a new enum member needs a case here.
        /// </summary>
        public static IProductControlActionBase GetLinkViewModel(this ProductControlLinkTypes linkType, IProduct product)
        {
            return linkType switch
            {
                ProductControlLinkTypes.Name => new ProductControlNameLinkViewModel(product),

                ProductControlLinkTypes.WearDetection => new ProductControlWearDetectionLinkViewModel(product),

                ProductControlLinkTypes.LiveANC => new ProductControlAdaptiveANCLinkViewModel(product),

                ProductControlLinkTypes.Software => new ProductControlSoftwareLinkViewModel(product),

                ProductControlLinkTypes.SoundSettings => new ProductControlSoundSettingsLinkViewModel(product),

                ProductControlLinkTypes.SetupAndConnect => new ProductControlProductSettingsLinkViewModel(product),

                ProductControlLinkTypes.BluetoothMultipoint => new ProductControlBluetoothMultipointLinkViewModel(product),

                ProductControlLinkTypes.ProductControls => new ProductControlControlsLinkViewModel(product),
                
                ProductControlLinkTypes.DualMode => new ProductControlDualModeLinkViewModel(product),

                ProductControlLinkTypes.GestureControls => new ProductControlGestureControlsLinkViewModel(product),

                ProductControlLinkTypes.Alexa => new ProductControlAlexaLinkViewModel(product),

                ProductControlLinkTypes.OneTouch => new ProductControlOneTouchLinkViewModel(product),

                ProductControlLinkTypes.SessionList => new ProductControlExternalAccessorySessionLinkViewModel(product),

                ProductControlLinkTypes.Zaldelio50And90Configuration => new ProductControlZaldelio50And90ConfigurationLinkViewModel(product),

                ProductControlLinkTypes.SetupProductsHalo => new ProductControlSetupProductsHaloLinkViewModel(product),

                ProductControlLinkTypes.AutomaticOnOffSettings => new ProductAutomaticOnOffLinkViewModel(product),

                _ => throw new Exception("Link definition doesn't exist"),
            };
        }
    }
}
