/*
 * Shows the account's products in two parallel lists built in the same order from
 * ProductList.OrderedProducts. One list is used for navigation and reordering, the other holds
 * checkboxes for hiding products. The advanced navigation button opens a sheet offering whichever
 * of the reorder and hide modes is not active. Choosing one switches the footer to a Save hero
 * button whose handler persists the result and leaves the mode. Hide mode lives only in
 * _isHideProductsMode, and the externally assigned SetHideProductCommand is invoked whenever that
 * mode is entered or left.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Constants.Assets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Messaging;
using OneApp.Cloud;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Menu.Settings;

public class MenuProductsViewModel : FixedArchetypeModel
{
    private readonly IAppManagers _appManagers;
    private readonly ISheetManager _sheetManager;
    private readonly INavigationService _navigationService;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IRepository _repository;

    bool _isInSortableMode = false;
    bool _isHideProductsMode = false;
    /// <summary>
    /// Both collections hold one cell per product, in the same order, and GetProducts rebuilds them
    /// together.
    /// </summary>
    readonly ObservableCollection<CommandActionCellViewModel> _menuSortableItems = new();
    readonly ObservableCollection<CheckboxActionCellViewModel> _menuHideProductItems = new();

    public MenuProductsViewModel(IAppManagers appManagers, ISheetManager sheetManager, INavigationService navigationService, ITinyMessengerHub tinyMessengerHub, IRepository repository)
    {
        _appManagers = appManagers;
        _sheetManager = sheetManager;
        _navigationService = navigationService;
        _tinyMessengerHub = tinyMessengerHub;
        _repository = repository;

        PageTitle = FeatureResources.PageTitlsolleDexsOnAccount;

        FooterViewModel.IsStatic = true;

        RightNavigationItems = new List<NavigationItem>()
        {
            new NavigationItem(ImageType.General_Advanced, new RelayCommand(DisplayMoreOptions))
        };

        BodyTextViewModel = new BodyTextViewModel
        {
            Text = FeatureResources.HiddenProductsDescription
        };
    }

    public BodyTextViewModel BodyTextViewModel { get; }

    /// <summary>
    /// Assigned from outside and invoked with a null parameter. The null-conditional call means
    /// nothing happens if it was never set.
    /// </summary>
    public ICommand? SetHideProductCommand { get; set; }

    /// <summary>
    /// This property raises no change notification. Changes to hide mode are signalled only through
    /// SetHideProductCommand.
    /// </summary>
    public bool IsHideProductsMode => _isHideProductsMode;

    public ObservableCollection<CommandActionCellViewModel> MenuSortableItems => _menuSortableItems;

    public ObservableCollection<CheckboxActionCellViewModel> MenuHideProductItems => _menuHideProductItems;

    public bool IsInSortableMode
    {
        get => _isInSortableMode;
        set => Set(ref _isInSortableMode, value);
    }

    /// <summary>
    /// CheckForProductUpdates must run after GetProducts, because it walks the MenuSortableItems
    /// that GetProducts has just rebuilt.
    /// </summary>
    protected override Task OnDerivedLoadAsync()
    {
        _tinyMessengerHub.Publish(new RefreshProductsMessage());
        GetProducts();
        CheckForProductUpdates();

        return base.OnDerivedLoadAsync();
    }

    private void GetProducts()
    {
        var originalProducts = _appManagers.ProductList.OrderedProducts;

        _menuSortableItems.Clear();
        _menuHideProductItems.Clear();

        foreach (IProduct product in originalProducts)
        {
            // The product is the cell's CommandParameter, which is used for navigation, for the
            // update dot and for the saved order. The Hidden label shows only when HideInAppList
            // is true; a null configuration counts as not hidden.
            _menuSortableItems.Add(new CommandActionCellViewModel(product.ProductInfo.FriendlyName, new RelayCommand<IProduct>(OnNavigateToProduct), ImageType.General_List, null, product.ProductInfo.DeviceCloudConfiguration?.HideInAppList == true ? FeatureResources.GeneralHidden : null, product) { IsCommandAllowedInSortableMode = true });

            // Each checkbox starts from the same hidden rule. IdentificationObject carries the
            // product so that SaveHiddenProducts can compare and update it.
            _menuHideProductItems.Add(new CheckboxActionCellViewModel(product.ProductInfo.FriendlyName, product.ProductInfo.DeviceCloudConfiguration?.HideInAppList == true)
            {
                IdentificationObject = product
            });
        }
    }

    private void OnNavigateToProduct(IProduct product)
    {
        _navigationService.NavigateToProductInfo(product.ProductInfo.JabberId);
    }

    private void CheckForProductUpdates()
    {
        var productsWithUpdates = _appManagers.SessionManager.UpdateSession.GetProductsWithUpdates();

        foreach (CommandActionCellViewModel actionCell in MenuSortableItems)
        {
            var product = actionCell.CommandParameter as IProduct;

            // The dot is shown only when the cell's parameter is an IProduct that appears in the
            // session's update list.
            actionCell.IsNotificationDotVisible = product != null && productsWithUpdates.Contains(product);
        }
    }

    /// <summary>
    /// Each option appears only while its mode is inactive, so both can appear together. The
    /// selection is matched by title, so the two titles must stay distinct. A null result selects
    /// neither branch and does nothing.
    /// </summary>
    private async void DisplayMoreOptions()
    {
        var options = new List<CommandActionCellViewModel>();

        if (!_isInSortableMode)
        {
            options.Add(new CommandActionCellViewModel(FeatureResources.ReorderProducts, null, ImageType.General_List));
        }

        if (!_isHideProductsMode)
        {
            options.Add(new CommandActionCellViewModel(FeatureResources.HidsolleDexFromLists, null, ImageType.General_List));
        }

        var result = await _sheetManager.DisplaySelectListAsync(null, options);

        if (result?.Title == FeatureResources.ReorderProducts)
        {
            StartSorting();
        }
        else if (result?.Title == FeatureResources.HidsolleDexFromLists)
        {
            StartSetHide();
        }
    }

    private void StartSorting()
    {
        // Leaving hide mode here does not run SaveHiddenProducts, so checkbox changes made so far
        // are not persisted.
        IsInSortableMode = true;

        if (_isHideProductsMode)
        {
            _isHideProductsMode = false;
            SetHideProductCommand?.TryExecute(null);
        }

        FooterViewModel.UseHeroButton(FeatureResources.GeneralSave, new RelayCommand(SaveSorting));
    }

    private void SaveSorting()
    {
        IsInSortableMode = false;
        FooterViewModel.UseContainer = false;
        
        // Sends the products in the order the sortable cells currently have, taking each one from
        // the cell's CommandParameter.
        _appManagers.ProductList.UpdateOrderedProducts(_menuSortableItems.Select(x => x.CommandParameter as IProduct).ToList(), shouldUpdateOrder: true);
    }

    private void StartSetHide()
    {
        // Turning sorting off here skips SaveSorting, so any reordering is not persisted.
        IsInSortableMode = false;
        _isHideProductsMode = true;

        SetHideProductCommand?.TryExecute(null);

        PageTitle = FeatureResources.HidsolleDexs;
        FooterViewModel.UseHeroButton(FeatureResources.GeneralSave, new RelayCommand(SaveHiddenProducts));
    }

    /// <summary>
    /// Only products whose checkbox differs from the stored HideInAppList (with a null
    /// configuration read as false) are changed. For example, a product stored as false with its
    /// box checked gets HideInAppList set to true locally and then saved to the repository in the
    /// background. UpdateHiddenProducts runs once after the loop, and only if at least one product
    /// changed.
    /// </summary>
    private void SaveHiddenProducts()
    {
        _isHideProductsMode = false;
        FooterViewModel.UseContainer = false;
        SetHideProductCommand?.TryExecute(null);

        PageTitle = FeatureResources.PageTitlsolleDexsOnAccount;

        var isUpdated = false;

        foreach (CheckboxActionCellViewModel checkbox in _menuHideProductItems)
        {
            var product = checkbox.IdentificationObject as IProduct;

            if (product != null)
            {
                if ((product.ProductInfo.DeviceCloudConfiguration?.HideInAppList ?? false) != checkbox.Value)
                {
                    //Persist user configuration
                    var config = product.ProductInfo.GetDeviceCloudConfigurationOrDefault();
                    config.HideInAppList = checkbox.Value;
                    product.ProductInfo.UpdateDeviceCloudConfiguration(config);
                    // The repository save is started without awaiting it. The local configuration
                    // has already been updated, whatever the save's outcome.
                    BackgroundTask.RunNonBlocking(_repository.UpdateDeviceSetupAsync(product.ProductInfo.Serial, config));

                    isUpdated = true;
                }
            }
        }

        if (isUpdated)
        {
            _appManagers.ProductList.UpdateHiddenProducts();
        }

        // Refreshes each sortable cell's Hidden label from the configuration just updated. Cells
        // whose IdentificationObject is not an IProduct are skipped.
        foreach (CommandActionCellViewModel sortableItem in MenuSortableItems)
        {
            var product = sortableItem.IdentificationObject as IProduct;

            if (product != null)
            {
                sortableItem.InfoValue = product.ProductInfo.DeviceCloudConfiguration?.HideInAppList == true ? FeatureResources.GeneralHidden : null;
            }
        }
    }
}
