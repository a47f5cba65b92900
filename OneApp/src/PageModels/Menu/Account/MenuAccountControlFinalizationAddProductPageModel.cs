/*
 * Adds one product entry to the finalization summary held by the impersonation manager. On view
 * initialization, the account's products become options in a product picker, except those whose
 * serial already appears in the summary's event. A fixed action picker and a free-text comment sit
 * alongside it. The add command is enabled only when both pickers have values. Running it looks
 * both selections up by display name, appends a new event product to the summary object in place,
 * and navigates back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Impersonation;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Menu.Support;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Menu.Account;

public class MenuAccountControlFinalizationAddProductPageModel : ContentArchetypeViewModel
{
    private readonly Lazy<IImpersonationManager> _impersonationManager;
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly ISheetManager _sheetManager;
    /// <summary>
    /// Copied from FinalizationItems.AllActions; DisplayName fills the action picker and is matched
    /// back to its item when adding.
    /// </summary>
    private readonly List<FinalizationItem<string>> _allActions;
    /// <summary>
    /// Filled in OnViewInitializedAsync and read by OnAddProduct, so adding relies on
    /// initialization having run.
    /// </summary>
    private List<SelectableProductInfo> _allProducts;
    private readonly EditorInputViewModel _comment;
    private readonly SelectInputViewModel _selectedProduct;

    public FormFieldViewModel ProductComment { get; }

    public SelectInputViewModel SelectedAction { get; }

    public SelectInputViewModel SelectedProduct { get; }

    public string DescriptionText => FeatureResources.AccountTakeoverSummaryProductPageDescription;

    public string ProductText => FeatureResources.AccountTakeoverSummaryProductProductHeader;

    public string ActionText => FeatureResources.AccountTakeoverSummaryProductActionHeader;

    public string CommentText => FeatureResources.AccountTakeoverSummaryProductCommentHeader;

    public string AddButtonText => FeatureResources.AccountTakeoverSummaryProductSubmitButton;

    public GuardedRelayCommand AddNewProductCommand { get; }

    public MenuAccountControlFinalizationAddProductPageModel(
        Lazy<IImpersonationManager> impersonationManager,
        Lazy<IAccountManager> accountManager,
        Lazy<INavigationService> navigationService,
        ISheetManager sheetManager)
    {
        _impersonationManager = impersonationManager;
        _accountManager = accountManager;
        _navigationService = navigationService;
        _sheetManager = sheetManager;

        _allActions = FinalizationItems.AllActions.ToList();

        SelectedAction = new SelectInputViewModel(
            FeatureResources.AccountTakeoverSummaryProductActionHeader,
            _allActions.Select(x => x.DisplayName).ToList(),
            _sheetManager)
            { AllowDefaultValue = false };

        // Starts with no options; they are added in OnViewInitializedAsync once the summary's
        // existing products can be excluded.
        SelectedProduct = new SelectInputViewModel(
            FeatureResources.AccountTakeoverSummaryProductProductHeader,
            new(),
            _sheetManager)
            { AllowDefaultValue = false };

        _comment = new EditorInputViewModel { Value = string.Empty, Lines = 3 };

        ProductComment = new FormFieldViewModel(_comment) { Title = FeatureResources.AccountTakeoverSummaryProductCommentHeader };

        PageTitle = FeatureResources.AccountTakeoverSummaryProductPageTitle;

        AddNewProductCommand = new(OnAddProduct, CheckCanAdd);

        // Only the action picker is wired here; the product picker's handler is attached during
        // view initialization.
        SelectedAction.ValueChanged += (s, e) => AddNewProductCommand.RaiseCanExecuteChanged();

        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(AddButtonText, AddNewProductCommand);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
    {
        List<ProductInfo> allOwnedProducts = _accountManager.Value.GetProducts().ToList();

        AccountControlFinalizationSummary summary = _impersonationManager.Value.GetFinalizationSummary();
        // An owned product is kept only when no event product has the same serial; for example,
        // owned serials A, B, C with B already in the event leave A and C.
        List<SelectableProductInfo> allAvailableProducts = allOwnedProducts
            .Where(x => summary.CustomerServiceEvent.Products.All(p => p.SerialNumber != x.Serial))
            .Select(p => new SelectableProductInfo(p))
            .ToList();

        _allProducts = allAvailableProducts;

        // AddRange appends to the picker's existing options rather than replacing them.
        SelectedProduct.Options.AddRange(allAvailableProducts.Select(x => x.FriendlyName));

        SelectedProduct.ValueChanged += (s, e) => AddNewProductCommand.RaiseCanExecuteChanged();

        return base.OnViewInitializedAsync(parameters);
    }

    private bool CheckCanAdd() => !string.IsNullOrEmpty(SelectedProduct?.Value) && !string.IsNullOrEmpty(SelectedAction.Value);

    private void OnAddProduct()
    {
        AccountControlFinalizationSummary summary = _impersonationManager.Value.GetFinalizationSummary();
        if (CheckCanAdd())
        {
            // Lookups go by display name, so when two products share a friendly name, the first
            // one in _allProducts is chosen.
            SelectableProductInfo? foundProduct = _allProducts.FirstOrDefault(p => p.FriendlyName == SelectedProduct.Value);
            FinalizationItem<string>? foundAction = _allActions.FirstOrDefault(a => a.DisplayName == SelectedAction.Value);
            if (foundProduct is not null && foundAction is not null)
            {
                CustomerServiceEventProduct newProduct = new()
                {
                    FriendlyName = foundProduct.FriendlyName,
                    ProductAction = foundAction.Item,
                    ProductTypeName = foundProduct.ProductType,
                    ProductComment = _comment.Value,
                    SerialNumber = foundProduct.SerialNumber
                };

                // Writes directly into the summary returned by the impersonation manager; nothing
                // else is saved here.
                summary.CustomerServiceEvent.Products.Add(newProduct);
            }

            // Navigates back whenever the command could run, even if a lookup found nothing and no
            // product was added.
            _navigationService.Value.GoBack();
        }
    }

    /// <summary>
    /// Flattens a ProductInfo into the three strings this page needs, resolving the type name once
    /// through ProductTypeFactory at construction.
    /// </summary>
    public class SelectableProductInfo
    {
        public SelectableProductInfo(ProductInfo product)
        {
            FriendlyName = product.FriendlyName;
            SerialNumber = product.Serial;
            ProductType = ProductTypeFactory.GetByProductInfo(product).DisplayName;
        }

        public string FriendlyName { get; }

        public string SerialNumber { get; }

        public string ProductType { get; }
    }
}
