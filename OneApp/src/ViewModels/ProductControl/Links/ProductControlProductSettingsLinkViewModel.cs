/*
 * Row that opens the product's settings. It stays enabled when the product is unreachable and
 * chooses between stereo-pair settings and the general product info page when tapped.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.StereoPair;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

internal class ProductControlProductSettingsLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors

    public ProductControlProductSettingsLinkViewModel(IProduct product) : base(Strings.FeatureResources.PageTitleSettings, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Overrides of ProductControlBaseViewModel

    /// <summary>
    /// Overridden so the row stays tappable while the product is unreachable, letting settings be
    /// opened offline.
    /// </summary>
    public override bool DisabledWhenNotReachable => false;

    #endregion

    #region Private Methods

    private void Navigate()
    {
        // All three conditions must hold to open stereo-pair settings. A paired product that is
        // not connected, for example, falls through to the product info page.
        if (Product.ProductInfo.IsInPair
            && Product.IsConnected
            && Product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair)
        {
            AppServices.Navigation.NavigateToProductSettingsForStereoPair(Product.ProductInfo.JabberId);
        }
        else
        {
            AppServices.Navigation.NavigateToProductInfo(Product.ProductInfo.JabberId, false);
        }
    }
    #endregion
}
