using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that opens the radio page.
/// </summary>
public class ProductControlRadioLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlRadioLinkViewModel(IProduct product) : base(Strings.FeatureResources.NetRadioTabTitle, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToRadio();
    }

    #endregion
}
