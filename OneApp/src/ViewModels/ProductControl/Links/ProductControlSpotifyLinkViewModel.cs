using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that opens the Spotify welcome view.
/// </summary>
public class ProductControlSpotifyLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlSpotifyLinkViewModel(IProduct product) : base(Strings.FeatureResources.PageTitlsolleDexSpotify, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToSpotifyWelcome();
    }

    #endregion
}
