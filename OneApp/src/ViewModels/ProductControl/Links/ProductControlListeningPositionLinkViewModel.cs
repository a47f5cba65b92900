using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that opens the listening positions of this product.
/// </summary>
public class ProductControlListeningPositionLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlListeningPositionLinkViewModel(IProduct product) : base(Strings.FeatureResources.GeneralListeningPositions, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToListeningPositionList(Product.ProductInfo.Serial);
    }

    #endregion
}
