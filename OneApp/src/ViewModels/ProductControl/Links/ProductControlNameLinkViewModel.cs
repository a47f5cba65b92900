/*
 * Row showing the product's friendly name. Tapping it opens the renaming page when renaming is
 * allowed, and otherwise shows an info notification. Whether renaming is allowed is read from the
 * device info each time the product comes online. Until that read succeeds the flag stays false,
 * so an early tap shows the notification rather than navigating.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductControl;
using OneApp.Logging;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

public class ProductControlNameLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Fields

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlNameLinkViewModel));

    /// <summary>
    /// Written only by UpdateNameCanBeEditedAsync and read by Navigate; it keeps its last value
    /// while the product is offline.
    /// </summary>
    private bool _canEditProductName;
    #endregion

    #region Constructors
    public ProductControlNameLinkViewModel(IProduct product) : base(Strings.FeatureResources.GeneralName, product)
    {
        // The constructor reads the name from ProductInfo, and OnLoad later replaces it with
        // Product.FriendlyName.
        InfoValue = product.ProductInfo.FriendlyName;
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Properties

    private IProductDeviceInfoManager DeviceInfoManager => Product.DeviceInfo;

    #endregion

    #region Overrides of ControlBaseViewModel

    public override void OnLoad()
    {
        // Set before base.OnLoad, so the name is current before the reachability check can start
        // the online hook.
        InfoValue = Product.FriendlyName;

        base.OnLoad();
    }

    /// <summary>
    /// The hook returns as soon as the device-info request starts, so a tap before the request
    /// completes uses the previous flag.
    /// </summary>
    public override async void OnProductChangedToOnline()
    {
        await UpdateNameCanBeEditedAsync();
    }

    #endregion

    #region Helpers

    private async Task UpdateNameCanBeEditedAsync()
    {
        var info = await DeviceInfoManager.GetDeviceInfoAsync();

        // A null device info leaves the flag unchanged rather than resetting it.
        if (info != null)
        {
            // Editable when the device reports it, or always for the two listed product types
            // whatever the device reports.
            _canEditProductName = info.FriendlyNameIsEditable ||
                Product.ProductType == ProductTypeFactory.AllProducts.ZaldeLio50 ||
                Product.ProductType == ProductTypeFactory.AllProducts.ZaldeLio90;
        }
    }

    private void Navigate()
    {
        if (_canEditProductName)
        {
            AppServices.Navigation.NavigateToProductRenaming(Product.ProductInfo);
        }
        else
        {
            AppManagers.NotificationManager.ShowNotification(
            new(
                Strings.FeatureResources.RenameDisabledByApple,
                NotificationType.Info));
        }
    }

    #endregion
}
