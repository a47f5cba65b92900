/*
 * Lets the user rename one product. At view initialisation a ProductInfo arrives as JSON under
 * ParameterKey; its friendly name prefills the entry, the product is resolved by JabberId, and the
 * account's other product names are collected for ValidateNameAsync. Name suggestions come from
 * ProductNameSuggestionHelper, added either at initialisation or, for product types that
 * SupportsMozart, on load after checking for a connected classics adapter; tapping one fills the
 * entry. Edits refresh suggestion selection and the save command's enabled state, and saving
 * renames the device, reports through the messenger and navigates back.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace OneApp.PageModels.Features.Products.InfoDetails;

public class ProductRenamingViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Key under which the caller passes the serialised ProductInfo in the navigation parameters.
    /// </summary>
    public const string ParameterKey = "ParameterKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductRenamingViewModel));
    private readonly ITinyMessengerHub _messenger;
    private readonly IProductList _productList;
    private readonly INavigationService _navigationService;
    private readonly ProductNameSuggestionHelper _productNameSuggestionHelper;
    private readonly Lazy<IAccountManager> _accountManager;

    /// <summary>
    /// Starts empty, so ValidateNameAsync reports no duplicates until initialisation fills it.
    /// </summary>
    private List<string> _allProductsOnAccount = new List<string>();
    private string _headerText = string.Empty;
    private ProductInfo? _productInfo;
    private IProduct? _product;
    private ProductType? _productType;
    private string? _productNameError;
    private FormFieldViewModel _nameEntry;

    public ObservableCollection<SelectableCellViewModel> SuggestionsToShow { get; } = new();

    public ProductRenamingViewModel(IProductList productList, INavigationService navigationService, ITinyMessengerHub messenger, Lazy<IAccountManager> accountManager)
    {
        PageTitle = FeatureResources.PageTitleName;

        _productList = productList.ThrowIfParameterIsNull(nameof(productList));
        _messenger = messenger.ThrowIfParameterIsNull(nameof(messenger));
        _navigationService = navigationService.ThrowIfParameterIsNull(nameof(navigationService));
        _productNameSuggestionHelper = new ProductNameSuggestionHelper(accountManager);
        _accountManager = accountManager.ThrowIfParameterIsNull(nameof(accountManager));

        // The validator is handed over here, before SaveCommand is assigned and while _nameEntry
        // is still being built, which is why ValidateNameAsync null-checks both.
        _nameEntry = new FormFieldViewModel(new EntryInputViewModel
        {
            Placeholder = FeatureResources.ProductInfoProductName,
            Validator = ValidateNameAsync
        })
        {
            Title = FeatureResources.PageTitleName
        };

        // CanSave gates the primary footer button, and it is re-queried on each value change and
        // each validation run.
        SaveCommand = new RelayCommand(SaveAndGoBack, CanSave);
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.AccountSettingsSave, SaveCommand);
        SaveCommand.NotifyCanExecuteChanged();
    }

    public override bool UseBigTitle => true;

    public string HeaderText
    {
        get { return _headerText; }
        set => Set(ref _headerText, value);
    }

    public RelayCommand SaveCommand { get; }

    public FormFieldViewModel NameEntry => _nameEntry;

    public string? ProductNameError
    {
        get => _productNameError;
        private set => Set(ref _productNameError, value);
    }

    public ProductInfo? ProductInfo
    {
        get => _productInfo;
        private set
        {
            _productInfo = value;
            RaisePropertyChanged(nameof(ProductInfo));
        }
    }

    /// <summary>
    /// Empty outside internal or debug builds.
    /// </summary>
    public string? SuggestionTitle => StaticBuildTypeManager.IsInternalOrDebug ? Unfinished.DH14.DoNotTranslate("Suggestions") : string.Empty;

    private IAccountManager AccountManager => _accountManager.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        try
        {
            ProductInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ParameterKey]);

            if (ProductInfo != null)
            {
                // Prefilled before OnValueChanged is attached in OnDerivedLoadAsync, so this
                // initial value does not mark the field touched.
                _nameEntry.ActionViewModel.Value = _productInfo!.FriendlyName;
                _product = _productList.ResolveByJabberId(ProductInfo.JabberId);

                if (_product is null)
                {
                    _logger.Warn($"Product {_productInfo} not found");
                    // _product stays null here; the base initialisation still runs before
                    // returning, and OnDerivedLoadAsync checks for the missing product.
                    await base.OnViewInitializedAsync(parameters);
                    return;
                }

                _productType = _product.ProductType;

                // The current name is filtered out, so keeping it is not flagged as a duplicate.
                // For example, with "Kitchen" and "Den" on the account, renaming "Kitchen" gives
                // ["Den"]: typing "Den" fails, while "Kitchen" goes on to the length check.
                _allProductsOnAccount = AccountManager.GetProducts().Where(x => x.FriendlyName != _productInfo.FriendlyName).Select(x => x.FriendlyName).ToList();

                // Suggestions for product types that do not SupportsMozart are built now with the
                // adapter flag false; the others are built in OnDerivedLoadAsync once the adapter
                // state is known.
                if (_product.ProductType.Capabilities.TypeCapabilities.SupportsMozart is false)
                {
                    _logger.Warn($"Product {_productInfo} not found");
                    _productNameSuggestionHelper.GetSuggestionList(ProductInfo, false)
                    .ForEach(x => SuggestionsToShow.Add(new SelectableCellViewModel(x, new RelayCommand<string>(OnItemTapped), x)));
                }

                HeaderText = FeatureResources.SetProductFriendlyNameLabel.SafeFormat(_productType.DisplayName);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while retrieving the product information");
        }

        await base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        if (_product is not null && _product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
        {
            // The connected-adapter result is passed to the suggestion helper as its flag.
            var isClassicsDisabled = await _product.Sources.IsClassicsAdapterConnectedAsync();

            _productNameSuggestionHelper.GetSuggestionList(ProductInfo!, isClassicsDisabled)
            .ForEach(x => SuggestionsToShow.Add(new SelectableCellViewModel(x, new RelayCommand<string>(OnItemTapped), x)));
        }

        // Marks the suggestion whose text exactly equals the current entry value, before the
        // change handler is attached.
        if (StaticBuildTypeManager.IsInternalOrDebug || SuggestionsToShow.Count > 0)
        {
            SuggestionsToShow.ForEach(x => x.IsSelected = x.CellText.Equals(_nameEntry.ActionViewModel.Value));
        }

        _nameEntry.ActionViewModel.ValueChanged += OnValueChanged;
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _nameEntry.ActionViewModel.ValueChanged -= OnValueChanged;

        return base.OnDerivedUnloadAsync();
    }

    private void OnValueChanged(object? sender, InputEventArgs e)
    {
        // Marks the field touched on every change, then re-syncs the selection and re-queries
        // CanSave.
        _nameEntry.ActionViewModel.IsTouched = true;

        SuggestionsToShow.ForEach(x => x.IsSelected = x.CellText.Equals(_nameEntry.ActionViewModel.Value));
        SaveCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Sets the entry text and selects only the cell whose text equals the tapped name.
    /// </summary>
    private void OnItemTapped(string name)
    {
        _nameEntry.ActionViewModel.Value = name;
        SuggestionsToShow.ForEach(x => x.IsSelected = x.CellText.Equals(name));
    }

    /// <summary>
    /// Sends the trimmed entry value to the device. On success it triggers a product update and
    /// publishes a confirmation; on failure it restores the old name and publishes an error with a
    /// long cooldown. An exception is only logged, with no notification.
    /// </summary>
    private async Task RenameProductAsync()
    {
        try
        {
            var currentName = ProductInfo!.FriendlyName;
            _logger.Info($"Changing name of product " + currentName + " to " + _nameEntry.ActionViewModel.Value);

            var friendlyName = _nameEntry.ActionViewModel.Value?.Trim();
            if (await _product!.DeviceInfo.SetFriendlyNameAsync(friendlyName!))
            {
                _product.ProductInfo.TriggerProductUpdate();
                _messenger.Publish(new NotificationMessage(FeatureResources.ProductInfoProductRenamedSuccessfully, NotificationType.Confirmation, CooldownDuration.None));
            }
            else
            {
                _nameEntry.ActionViewModel.Value = currentName;
                _messenger.Publish(new NotificationMessage(FeatureResources.ProductsRenameError, NotificationType.Error, CooldownDuration.Long));
            }
        }
        catch (Exception ex)
        {
            _logger.Info($"Exception when changing name on: {_nameEntry.ActionViewModel.Value} - {ex}");
        }
    }

    /// <summary>
    /// Both must hold: the value is non-empty and the entry reports itself valid.
    /// </summary>
    private bool CanSave()
    {
        return !string.IsNullOrEmpty(_nameEntry.ActionViewModel.Value)
               && _nameEntry.ActionViewModel.IsValid;
    }

    /// <summary>
    /// Shows the overlay spinner for the whole rename, then goes back whatever the outcome. The
    /// spinner is cleared only after the back navigation has been requested.
    /// </summary>
    private async void SaveAndGoBack()
    {
        OverlayView.Instance.OverlayViewModel.IsLoading = true;

        await RenameProductAsync();
        _navigationService.GoBack();

        OverlayView.Instance.OverlayViewModel.IsLoading = false;
    }

    /// <summary>
    /// A duplicate name takes priority over the length rule. The result is true only when neither
    /// check produced error text.
    /// </summary>
    private Task<bool> ValidateNameAsync(string? value)
    {
        // Local validation error for products on account
        var errorText = _allProductsOnAccount.Contains(value)
            ? FeatureResources.ProductNameExistsOnAccount
            : Validator.ValidateProductNameLength(value, _productType);

        SaveCommand?.NotifyCanExecuteChanged();

        if (_nameEntry is not null && !string.IsNullOrEmpty(errorText))
        {
            _nameEntry.ErrorText = errorText;
        }

        return Task.FromResult(string.IsNullOrEmpty(errorText));
    }
}
