/*
 * Lets the user name a product during setup. On view initialization it gathers the friendly names
 * of the account's other products, builds tappable name suggestions, and prefills the field. The
 * prefilled value is the product type's display name, or the discovered product's own name for Asa
 * discovery. Every edit goes through the ValueChanged handler, which is attached on load and
 * removed on unload. The handler re-syncs the selected suggestion and runs ValidateName, which
 * drives CanContinue and the Next command. Next saves the trimmed name on the conductor's product
 * info, publishes whether it differs from the prefilled value, and advances with a rename
 * parameter.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.Services.Session;
using OneApp.Common.Extensions;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using OneApp.Core.Constants;
using OneApp.Core.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.SelectableCells;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RelayCommand = CommunityToolkit.Mvvm.Input.RelayCommand;
using RelayCommandT = CommunityToolkit.Mvvm.Input.RelayCommand<string>;

namespace OneApp.PageModels.Features.ProductSetup.Generic;

public class SetProductFriendlyNameViewModel : ContentArchetypeViewModel
{
    #region private variables

    private static readonly ILogger _logger = 
        LoggerFactory.CreateLogger(nameof(SetProductFriendlyNameViewModel));

    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IAccountManager> _accountManager;
    /// <summary>
    /// Holds the friendly names of the account's products, except those matching the current
    /// product's name. ValidateName checks the trimmed entry against it.
    /// </summary>
    private List<string> _allProductsOnAccount = new List<string>();
    private string _productNameError;
    private bool _canContinue = true;
    private readonly ProductNameSuggestionHelper _productNameSuggestionHelper;
    private ProductType _productType;
    private readonly ObservableCollection<SelectableCellViewModel> _suggestionsToShow = new ObservableCollection<SelectableCellViewModel>();
    /// <summary>
    /// Holds the prefilled value, which Next compares with the final name to report in analytics
    /// whether the user changed it.
    /// </summary>
    private string _originalName;
    
    private string _headerText;

    #endregion

    #region Properties

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Hidden;

    public string HeaderText
    {
        get => _headerText;
        private set => Set(ref _headerText, value);
    }

    public ObservableCollection<SelectableCellViewModel> SuggestionsToShow => _suggestionsToShow;

    public FormFieldViewModel ProductNameFieldViewModel { get; }

    public RelayCommand NextCommand {get;}

    public bool CanContinue
    {
        get => _canContinue;
        private set
        {
            // Notifying the command makes the button re-query CanExecute, which runs ValidateName
            // again.
            Set(ref _canContinue, value);
            NextCommand.NotifyCanExecuteChanged();
        }
    }

    public string ProductNameError
    {
        get => _productNameError;
        private set => Set(ref _productNameError, value);
    }

    public string SuggestionTitle =>
        StaticBuildTypeManager.IsInternalOrDebug ? "Suggestions".DoNotTranslate() : string.Empty;

    #region Protected Properties

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;
    private IAccountManager AccountManager => _accountManager.Value;

    #endregion

    #endregion Properties

    #region Constructors

    public SetProductFriendlyNameViewModel(Lazy<ITinyMessengerHub> messengerHub, Lazy<IAccountManager> accountManager)
    {
        PageTitle = FeatureResources.PageTitleName;
        NextCommand = new RelayCommand(Next, ValidateName);

        _messengerHub = messengerHub;
        _productNameSuggestionHelper = new ProductNameSuggestionHelper(accountManager);
        _accountManager = accountManager;

        var entryInputViewModel = new EntryInputViewModel();
        ProductNameFieldViewModel = new FormFieldViewModel(entryInputViewModel);

        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, NextCommand);
        FooterViewModel.Primary.IsEnabled = CanContinue;
    }

    #endregion

    #region Callbacks

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        ProductInfo productInfo = SetupConductor?.Parameters?.ProductInfo;
        _productType = SetupConductor?.Parameters?.Product?.ProductType;
        
        // Dropping names equal to this product's current name keeps an existing name from counting
        // as a duplicate. For example, if the account has "Kitchen" and "Office" and this product
        // is "Kitchen", only "Office" remains in the list.
        _allProductsOnAccount = AccountManager.GetProducts().
            Where(x => x?.FriendlyName != productInfo?.FriendlyName).
            Select(x => x?.FriendlyName).
            ToList();
        
        var defaultName = _productType?.DisplayName;

        List<string> suggestionList = _productNameSuggestionHelper.GetSuggestionList(productInfo);
        // Each cell passes its own text to OnItemTapped as the command parameter.
        suggestionList.ForEach(x => SuggestionsToShow.Add(new SelectableCellViewModel(x, new RelayCommandT(OnItemTapped), x)));

        // With Asa discovery, the product's own FriendlyName is used, falling back to the type's
        // display name when it is null. Every other discovery method uses the display name.
        var defaultValue = SetupConductor is {Parameters.DiscoveryMethod: DiscoveryMethod.Asa} ?
            productInfo?.FriendlyName ?? defaultName : defaultName;
        
        _originalName = defaultValue;
        ProductNameFieldViewModel.Value = defaultValue;
        // Validating right after prefilling shows any error for the default name straight away and
        // sets the button state.
        CanContinue = ValidateName();
        
        HeaderText = FeatureResources.SetProductFriendlyNameLabel.SafeFormat(defaultName);
        
        if(StaticBuildTypeManager.IsInternalOrDebug || suggestionList.Count > 0)
        {
            // The cell whose text equals the prefilled value is marked selected.
            SuggestionsToShow.ForEach(x => x.IsSelected = x.CellText?.Equals(ProductNameFieldViewModel.Value) == true);
        }

        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // The handler is attached on load and detached on unload, so edits are only handled while
        // the page is loaded.
        ProductNameFieldViewModel.ActionViewModel.ValueChanged += OnValueChanged;
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        ProductNameFieldViewModel.ActionViewModel.ValueChanged -= OnValueChanged;

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Checks for a duplicate first, then the length rule for this product type, and any error text
    /// marks the field invalid. For example, "Office " trims to "Office", which is in the list, so
    /// the result is ProductNameExistsOnAccount. The length check receives the untrimmed value.
    /// </summary>
    private bool ValidateName()
    {
        // Location: SetProductFriendlyNameViewModel.ValidateName()
        string resultError = _allProductsOnAccount.Contains(ProductNameFieldViewModel.Value?.Trim()) ?
            FeatureResources.ProductNameExistsOnAccount : Validator.ValidateProductNameLength(ProductNameFieldViewModel.Value, _productType);

        // Assigning ErrorText even when it is empty clears an earlier error.
        ProductNameFieldViewModel.ErrorText = resultError;

        if (!string.IsNullOrEmpty(resultError))
        {
            ProductNameFieldViewModel.ActionViewModel.IsValid = false;
            return false;
        }

        // An empty value with no error returns false without marking the field invalid.
        return !string.IsNullOrEmpty(ProductNameFieldViewModel.Value);
    }

    private void OnValueChanged(object sender, InputEventArgs e)
    {
        SuggestionsToShow.ForEach(x => x.IsSelected = x.CellText.Equals(ProductNameFieldViewModel.Value));
        CanContinue = ValidateName();
        // The field is marked touched after validation, on every edit.
        ProductNameFieldViewModel.ActionViewModel.IsTouched = true;
    }

    private void OnItemTapped(string name)
    {
        ProductNameFieldViewModel.Value = name;

        // Selection follows text equality, so each cell whose text matches the tapped name becomes
        // selected.
        SuggestionsToShow.ForEach(cell => cell.IsSelected = cell.CellText.Equals(name));
    }

    #endregion

    #region Next Command

    private async void  Next()
    {
        try
        {
            // The trimmed name is what gets saved. The duplicate check also ran on the trimmed
            // value.
            string name = ProductNameFieldViewModel.Value?.Trim();
            SetupConductor.Parameters.ProductInfo.FriendlyName = name;
            
            // The comparison is with the prefilled value, so retyping that same name counts as
            // unchanged.
            var nameHasChanged = !name.Equals(_originalName);
            var friendlyNameMessage = new FriendlyNameAnalyticsMessageBase(SetupConductor.Parameters.ProductInfo,
                nameHasChanged);
            MessengerHub.Publish(friendlyNameMessage);
            await SetupConductor.NextComponentAsync(TaskParams.CreateRenameParameter(name));
        }
        catch (Exception exception)
        {
            // Any failure is logged along with the current friendly name, and the page stays where
            // it is.
            _logger.Error(exception, "An error occurred while naming the pair");
            _logger?.Error($"SetupConductor.Parameters.ProductInfo.FriendlyName {SetupConductor.Parameters.ProductInfo?.FriendlyName}");
        }
    }

    #endregion Next Command
}
