using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that opens the access control page, where control is given to or taken from others.
/// </summary>
public class ProductControlUsersLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlUsersLinkViewModel(IProduct product) : base(Strings.FeatureResources.AccessControlTitle, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToAccessControl();
    }

    #endregion
}
