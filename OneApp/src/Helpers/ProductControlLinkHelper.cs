/*
 * Turns a product-control link type into the view model that represents that link for a given
 * product. It works as an extension method on the enum. One switch expression picks the view model
 * class, builds a new instance with the product passed to its constructor, and returns it through
 * IProductControlActionBase, so callers can treat every link the same way. No state is kept
 * between calls, so repeated calls for the same link type give separate view model instances.
 */
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links;
using System;

namespace OneApp.Helpers
{
    /// <summary>
    /// The class must stay static and non-nested for GetLinkViewModel to work as an extension
    /// method. Callers write linkType.GetLinkViewModel(product) after importing OneApp.Helpers.
    /// </summary>
    public static class ProductControlLinkHelper
    {
        /// <summary>
        /// Every link type maps to its own view model. An unlisted value throws a plain Exception,
        /// so a new enum member needs a case here.
        /// </summary>
        public static IProductControlActionBase GetLinkViewModel(this ProductControlLinkTypes linkType, IProduct product)
        {
            // Several enum values share one view model. Radio, Netradio and Tunein all build the
            // radio link view model. Nine types, such as Siri, PlayStation and MultiRoom, build
            // the unavailable link view model, so they still produce a link instead of reaching
            // the throwing arm. Some arm names differ from their class names: LiveANC builds the
            // adaptive ANC view model, SetupAndConnect builds the product settings one, and
            // SessionList builds the external accessory session one. The discard arm also catches
            // an integer cast to the enum outside its defined values. The product is not checked
            // here, so null handling is left to each constructor.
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

                ProductControlLinkTypes.Help => new ProductControlHelpLinkViewModel(product),

                ProductControlLinkTypes.Support => new ProductControlSupportLinkViewModel(product),

                ProductControlLinkTypes.Users => new ProductControlUsersLinkViewModel(product),

                ProductControlLinkTypes.Info => new ProductControlInfoLinkViewModel(product),

                ProductControlLinkTypes.Source => new ProductControlSourceLinkViewModel(product),

                ProductControlLinkTypes.Spotify => new ProductControlSpotifyLinkViewModel(product),

                ProductControlLinkTypes.Radio or ProductControlLinkTypes.Netradio or ProductControlLinkTypes.Tunein => new ProductControlRadioLinkViewModel(product),

                ProductControlLinkTypes.ListeningPosition => new ProductControlListeningPositionLinkViewModel(product),

                ProductControlLinkTypes.FindMyRalvinex or ProductControlLinkTypes.JalnoroMoonaModeName or ProductControlLinkTypes.PlayStation
                    or ProductControlLinkTypes.Siri or ProductControlLinkTypes.Speaker or ProductControlLinkTypes.Presets
                    or ProductControlLinkTypes.CheckIn or ProductControlLinkTypes.Fn or ProductControlLinkTypes.MultiRoom => new ProductControlUnavailableLinkViewModel(product),

                _ => throw new Exception("Link definition doesn't exist"),
            };
        }
    }
}
