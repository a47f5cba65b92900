/*
 * Shows the edit menu for one speaker group of a product. OnViewInitializedAsync resolves the
 * product by the serial number passed in the parameters and loads the raw speaker group by id. It
 * then builds two groups of cells: position cells that navigate to the role, distance and level
 * editors, and advanced cells for bass management and the preset number. Opening the role editor
 * sets a flag, so the next load fetches the group again and rebuilds its external speaker list.
 * The preset cell opens a sheet of values 0 to 20 and saves the choice, updating the cell only on
 * success.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Cloud;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Settings.ListeningPosition.Edit;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

public class ListeningPositionSingleEditPageModel : ListArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter keys read in OnViewInitializedAsync.
    /// </summary>
    public const string SerialNumberParameterKey = "SerialNumberParameterKey";
    public const string SpeakerGroupIdParameterKey = "SpeakerGroupIdParameterKey";

    private readonly IProductList _productList;
    private readonly INavigationService _navigationService;
    private readonly Lazy<ISheetManager> _sheetManager;
    /// <summary>
    /// Pairs of role type and number taken from GetExternalSpeakerList, replaced whenever the group
    /// is loaded.
    /// </summary>
    private List<Tuple<SpeakerGroupRoleType, int>> _externalSpeakers = new();
    private bool _internalSpeakersActive;
    private IProduct _product;
    /// <summary>
    /// Stays null if a parameter is missing or the product is not found; the preset cell then keeps
    /// its default text and navigation passes a null id.
    /// </summary>
    private SpeakerGroup _speakerGroup = null;
    private CommandActionCellViewModel _presetCell;
    private int _preset;
    /// <summary>
    /// Set when the role editor opens and cleared on the next load, so only that return path
    /// fetches the group again.
    /// </summary>
    private bool _isFromRolePage;

    public ListeningPositionSingleEditPageModel(IProductList productList,
        INavigationService navigationService,
        Lazy<ISheetManager> sheetManager)
    {
        _productList = productList;
        _navigationService = navigationService;
        _sheetManager = sheetManager;
        ListArchetypeType = ListArchetypeTypesEnum.ArrowItemList;
        PageTitle = FeatureResources.EditListeningPosition;
        _presetCell = new CommandActionCellViewModel(FeatureResources.SetPresetIDNumber,
            new Command(OpenPresetSheet), ImageType.SettingsEditCellImage);
    }

    public List<Tuple<SpeakerGroupRoleType, int>> ExternalSpeakers
    {
        get => _externalSpeakers;
        set => Set(ref _externalSpeakers, value);
    }

    public IProduct Product
    {
        get => _product;
        set => Set(ref _product, value);
    }
    
    public bool InternalSpeakersActive => false;

    protected override async Task OnDerivedLoadAsync()
    {
        if (_isFromRolePage)
        {
            _isFromRolePage = false;
            // Fetches the group again by its current id, because the role editor may have changed
            // it, then rebuilds the external speaker list from the new copy.
            _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(_speakerGroup?.Id);
            ExternalSpeakers = _speakerGroup.GetExternalSpeakerList();
        }
        await base.OnDerivedLoadAsync();
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // An absent or empty serial leaves Product unset, which also skips loading the group.
        if (parameters.TryGetValue(SerialNumberParameterKey, out var serialNumber) &&
            !string.IsNullOrEmpty(serialNumber))
        {
            Product = _productList.ResolveBySerialNumber(serialNumber);
        }

        if (_product != null)
        {
            if (parameters.TryGetValue(SpeakerGroupIdParameterKey, out var speakerGroupId))
            {
                _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(speakerGroupId);
            }
        }

        if (_speakerGroup != null)
        {
            ExternalSpeakers = _speakerGroup.GetExternalSpeakerList();
            // A group with no preset shows as 0.
            _preset = _speakerGroup.SpeakerPreset ?? 0;
            _presetCell.InfoValue = _preset.ToString();
        }

        // The list is rebuilt on every view initialization, but _presetCell is the same instance
        // each time, so its InfoValue carries over.
        GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>
        {
            new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.GeneralPosition)
            {
                new CommandActionCellViewModel(
                    FeatureResources.GenericRoles, 
                    new Command(NavigateToRoles),
                    ImageType.SettingsEditCellImage),
                new CommandActionCellViewModel(
                    FeatureResources.GeneralDistance,
                    new Command(NavigateToDistance),
                    ImageType.SettingsEditCellImage),
                new CommandActionCellViewModel(
                    FeatureResources.GeneralLevel,
                    new Command(NavigateToLevel),
                    ImageType.SettingsEditCellImage),
            },
            new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.AdvancedLabel)
            {
                new CommandActionCellViewModel(
                    FeatureResources.AdvancedListeningModeDynamicBassManagement, 
                    new Command(NavigateToBassManagement), 
                    ImageType.SettingsEditCellImage),
                _presetCell
            }
        };
        await base.OnViewInitializedAsync(parameters);
    }
    
    private void NavigateToRoles()
    {
        _isFromRolePage = true;
        // The flag is set before navigating, so the load on return picks up the role changes.
        _navigationService.NavigateToListeningPositionRoleEdit(_product?.ProductInfo?.Serial, _speakerGroup?.Id);
    }
    
    private void NavigateToDistance() =>
        _navigationService.NavigateToListeningPositionDistanceEdit(_product?.ProductInfo?.Serial, _speakerGroup?.Id);

    private void NavigateToLevel() =>
        _navigationService.NavigateToListeningPositionLevelEdit(_product?.ProductInfo?.Serial, _speakerGroup?.Id);

    private void NavigateToBassManagement() => _navigationService.NavigateToListeningPositionBassManagementEdit(
        _product?.ProductInfo?.Serial, _speakerGroup?.Id);

    private async void OpenPresetSheet()
    {
        // Enumerable.Range(0, 21) yields 21 values, so presets 0 through 20 are offered as
        // strings.
        var items = Enumerable.Range(0, 21).Select(s => s.ToString()).ToList();
        var input = await _sheetManager.Value.DisplaySelectListAsync(
            FeatureResources.GeneralSelectPreset,
            items,
            _preset.ToString());

        // A null group or product, or input that does not parse as an integer, leaves everything
        // unchanged.
        if (_speakerGroup is null || _product is null || !int.TryParse(input, out var value))
        {
            return;
        }

        // The new value goes onto the group before saving; _preset and the cell text change only
        // when SetRawSpeakerGroupAsync reports success.
        _speakerGroup.SpeakerPreset = value;
        if (await _product.SpeakerGroup.SetRawSpeakerGroupAsync(_speakerGroup))
        {
            _preset = value;
            _presetCell.InfoValue = value.ToString();
        }
        else
        {
            // On failure, _preset and the cell keep their old value and only the error is logged.
            _logger.Error($"Could not save preset! value: {value}");
        }
    }
}
