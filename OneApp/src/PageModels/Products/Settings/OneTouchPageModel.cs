/*
 * Lets the user choose a product's OneTouch connect mode. Initialization resolves the product from
 * the ParameterKey jabber ID, builds the choices with OneTouchChoicesFactory and preselects the
 * choice that matches the product's current connect mode when that read succeeds. Selecting a
 * choice flags exactly that item and re-evaluates whether Save is enabled. Save either opens the
 * tone-touch selector for stereo pairing or writes the mode to the product and goes back when the
 * write succeeds.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Helpers.Product;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Play.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.Product.StereoPairing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace OneApp.PageModels.Products.Settings;

public class OneTouchPageModel : ContentArchetypeViewModel
{
    public const string ParameterKey = "ParameterKey";

    /// <summary>
    /// Both services are wrapped in Lazy and resolved only on first use through the private
    /// properties below.
    /// </summary>
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<INavigationService> _navigationService;

    private IPlayProduct? _initialProduct;
    private FunctionChoiceViewModel? _selectedFunctionChoice;
    private ObservableCollection<FunctionChoiceViewModel> _functionChoices = [];

    public OneTouchPageModel(Lazy<IProductList> productList, Lazy<INavigationService> navigationService)
    {
        PageTitle = FeatureResources.OneTouchTitle;
        _productList = productList.ThrowIfParameterIsNull(nameof(productList));
        _navigationService = navigationService.ThrowIfParameterIsNull(nameof(navigationService));

        ItemSelectedCommand = new RelayCommand<FunctionChoiceViewModel>(ItemSelected);
        SaveSelectedItemCommand = new RelayCommand(SaveSelectedItem, CanSaveSelectedItem);

        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSave, SaveSelectedItemCommand);
        FooterViewModel.IsStatic = true;
    }

    private IProductList ProductList => _productList.Value;
    private INavigationService NavigationService => _navigationService.Value;

    public RelayCommand<FunctionChoiceViewModel> ItemSelectedCommand { get; }

    public ObservableCollection<FunctionChoiceViewModel> FunctionChoices
    {
        get => _functionChoices;
        set => Set(ref _functionChoices, value);
    }

    public string InformationalContent => FeatureResources.OneTouchInformationalContent;

    private RelayCommand SaveSelectedItemCommand { get; }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters[ParameterKey];
        // A missing ParameterKey throws KeyNotFoundException, and a product that is not an
        // IPlayProduct throws InvalidCastException at this cast.
        _initialProduct = (IPlayProduct)ProductList.ResolveByJabberId(jabberId);
        var helper = new OneTouchChoicesFactory(_initialProduct);
        FunctionChoices = new ObservableCollection<FunctionChoiceViewModel>(helper.ConstructFunctions());

        if (_initialProduct.OneTouch is not null)
        {
            var currentResult = await _initialProduct.OneTouch.CurrentConnectModeResult.ValueTask;
            if (currentResult.IsSuccess)
            {
                // If no choice matches the current mode, selected is null, so every item is
                // unflagged and Save stays disabled.
                var selected = FunctionChoices.FirstOrDefault(choice => choice.Choice == currentResult.Value);
                SetSelectedFunctionChoice(selected);
            }
        }

        await base.OnViewInitializedAsync(parameters);
    }

    private void ItemSelected(FunctionChoiceViewModel? selectedFunctionChoice)
    {
        SetSelectedFunctionChoice(selectedFunctionChoice);
    }

    private async void SaveSelectedItem()
    {
        if (_selectedFunctionChoice == null || _initialProduct == null)
        {
            return;
        }

        // Stereo pairing is not written here; the mode is handed off to the tone-touch selector
        // page, which is given the product's jabber ID.
        if (_selectedFunctionChoice.Choice == ConnectMode.StereoPair)
        {
            NavigationService.NavigateToOneTouchToneTouchSelectorPage(_initialProduct.ProductInfo.JabberId);
        }
        else if (_initialProduct.OneTouch is not null)
        {
            // A failed write leaves the user on this page, and a product without OneTouch makes
            // Save do nothing.
            if (await _initialProduct.OneTouch.SetConnectModeAsync(_selectedFunctionChoice.Choice))
            {
                NavigationService.GoBack();
            }
        }
    }

    private void SetSelectedFunctionChoice(FunctionChoiceViewModel? selectedFunctionChoiceVM)
    {
        _selectedFunctionChoice = selectedFunctionChoiceVM;
        foreach (var functionChoice in FunctionChoices)
        {
            // Items are compared with ==, so at most one item is flagged, and passing null unflags
            // them all.
            functionChoice.IsSelected = selectedFunctionChoiceVM == functionChoice;
        }

        // Makes the command query CanSaveSelectedItem again, so the Save button turns on or off
        // with the new selection.
        SaveSelectedItemCommand?.NotifyCanExecuteChanged();
    }

    private bool CanSaveSelectedItem()
    {
        // Save is enabled once any choice is flagged, so it stays disabled until a selection
        // exists.
        return FunctionChoices.Any(x => x.IsSelected);
    }
}
