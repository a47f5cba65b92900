using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Definitions;
using OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI.Helpers;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.CustomizableUI;

/// <summary>
/// Gesture page of the DE16 earbuds: a part selector (right, left, case), an element selector
/// (force press, proximity tap) and the customisation sections of the selected part and element.
/// The page builds its views in its constructor, before the navigation parameters arrive, so the
/// sections are built here from the product being controlled.
/// </summary>
public class SyrotecCustomisableUIPageViewModel : ContentArchetypeViewModel
{
    public const string JabberIdKey = "SyrotecCustomisableUIPageViewModel";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecCustomisableUIPageViewModel));

    private readonly IProductList _productList;
    private readonly Lazy<IAppServices> _appServices;
    private readonly GestureCellUpdater _gestureCellUpdater;
    private readonly bool _hasPreZeroDayUpdate;
    private readonly Dictionary<SyrotecUiCustomisationSectionViewModel, ProductImageType> _sectionImages;
    private IProduct _product;
    private SyrotecUiCustomisationPartEnum _selectedPart;
    private SyrotecUiCustomisationElementEnum _selectedElement;
    private SyrotecUiCustomisationElementEnum _selectedEarbudElement;
    private ProductImageType _productImageType;
    private bool _showElementSelector = true;
    private bool _showUpdateDialog;

    public SyrotecCustomisableUIPageViewModel(IProductManager productManager, IProductList productList, ISheetManager sheetManager,
        IDialogManager dialogManager, IABToggleManager abToggleManager, Lazy<IAppServices> appServices)
    {
        _productList = productList;
        _appServices = appServices;
        _product = productManager.SelectedControlProduct;
        PageTitle = FeatureResources.PageTitleSettingsControls;

        // The first items are the ones the page starts its animation state with: right earbud,
        // force press.
        TopSelectorItems = [FeatureResources.GeneralRight, FeatureResources.GeneralLeft, FeatureResources.GeneralChargingCase];
        BottomSelectorItems =
        [
            (FeatureResources.ForcePressTitle, FontImageEnum.Single_tap),
            (FeatureResources.NearTapTitle, FontImageEnum.ContinuousTaps)
        ];
        _selectedPart = TopSelectorItems.First().ConvertToPartEnum();
        _selectedElement = _selectedEarbudElement = BottomSelectorItems.First().Icon.ConvertToElementEnum();

        var policy = new CustomisableUIPolicy(abToggleManager);
        _hasPreZeroDayUpdate = policy.HasPreZeroDayUpdate(_product);
        var hasZeroDayUpdate = policy.HasZeroDayUpdate(_product);

        // Products with the zero-day update get its layout; products with only the pre-zero-day
        // update get the older layout with the force-press toggles.
        var sections = SyrotecUiCustomisationDefinition.GetDE16Config(
            usePreZeroDayConfig: _hasPreZeroDayUpdate && !hasZeroDayUpdate,
            useZeroDayConfig: hasZeroDayUpdate);

        _gestureCellUpdater = new GestureCellUpdater(_product, sheetManager, dialogManager, _hasPreZeroDayUpdate);
        CellSectionsList = sections
            .Select(section => _gestureCellUpdater.ConvertSectionToViewModel(section, OnItemTapped, OnItemToggled))
            .ToList();
        _sectionImages = sections.Zip(CellSectionsList).ToDictionary(pair => pair.Second, pair => pair.First.ImageType);

        RequiresUpdateNotificationVM = new AppDialogViewModel(string.Empty, true)
        {
            IsVisible = false
        };
        SetUpUpdateNotification();

        PartChangedCommand = new Command<string>(OnPartChanged);
        ElementChangedCommand = new AsyncRelayCommand<string>(OnElementChangedAsync);

        UpdateSelection();
    }

    public List<string> TopSelectorItems { get; }

    public List<(string Icon, FontImageEnum? FontImage)> BottomSelectorItems { get; }

    public List<SyrotecUiCustomisationSectionViewModel> CellSectionsList { get; }

    public AppDialogViewModel RequiresUpdateNotificationVM { get; }

    public Command<string> PartChangedCommand { get; }

    public AsyncRelayCommand<string> ElementChangedCommand { get; }

    public ProductInfo ProductInfo => _product?.ProductInfo;

    public ProductImageType ProductImageType
    {
        get => _productImageType;
        private set => Set(ref _productImageType, value);
    }

    /// <summary>
    /// The case has no elements, so the element selector hides while the case is selected.
    /// </summary>
    public bool ShowElementSelector
    {
        get => _showElementSelector;
        private set => Set(ref _showElementSelector, value);
    }

    /// <summary>
    /// Proximity tap needs the pre-zero-day update: without it the update notice shows over the
    /// product image while proximity tap is selected.
    /// </summary>
    public bool ShowUpdateDialog
    {
        get => _showUpdateDialog;
        private set
        {
            Set(ref _showUpdateDialog, value);
            RequiresUpdateNotificationVM.IsVisible = value;
        }
    }

    private IAppServices AppServices => _appServices.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters.GetOrDefaultValue(JabberIdKey, string.Empty);
        jabberId.ThrowIfParameterIsNullOrWhiteSpace();
        // The sections were built for the controlled product; the product navigated to is the same
        // one, resolved here so its state is read from the list of products.
        _product = _productList.ResolveByJabberId(jabberId) ?? _product;
        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        if (_product?.GestureConfig is not { } gestureConfig)
        {
            return;
        }

        try
        {
            var mappings = await gestureConfig.GetGestureMappingsAsync();
            var nearTapSetting = await gestureConfig.GetNearTapDetectionStateAsync();
            var leftForcePressDisabled = await gestureConfig.IsForcePressDisabledAsync(SideEnum.Left);
            var rightForcePressDisabled = await gestureConfig.IsForcePressDisabledAsync(SideEnum.Right);
            _gestureCellUpdater.UpdateCellsWithMapping(CellSectionsList, mappings, nearTapSetting, leftForcePressDisabled, rightForcePressDisabled);
            UpdateProductImage();
        }
        catch (Exception e)
        {
            _logger.Error(e, "Exception occurred reading the gesture mappings");
        }
    }

    private void OnPartChanged(string part)
    {
        _selectedPart = part.ConvertToPartEnum();
        UpdateSelection();
    }

    private async Task OnElementChangedAsync(string element)
    {
        var selectedElement = element.ConvertToElementEnum();
        var sameSegmentSelected = selectedElement == _selectedEarbudElement;
        _selectedEarbudElement = selectedElement;
        UpdateSelection();
        await _gestureCellUpdater.ShowNearTapDialogIfNeededAsync(CellSectionsList, selectedElement, sameSegmentSelected);
    }

    /// <summary>
    /// Shows the sections of the selected part and element; the case has only its element-less
    /// section.
    /// </summary>
    private void UpdateSelection()
    {
        var isCase = _selectedPart == SyrotecUiCustomisationPartEnum.Case;
        ShowElementSelector = !isCase;
        _selectedElement = isCase ? SyrotecUiCustomisationElementEnum.None : _selectedEarbudElement;

        foreach (var section in CellSectionsList)
        {
            section.IsVisible = section.Part == _selectedPart && section.Element == _selectedElement;
        }

        ShowUpdateDialog = !_hasPreZeroDayUpdate && _selectedElement == SyrotecUiCustomisationElementEnum.ProximityTap;
        UpdateProductImage();
    }

    /// <summary>
    /// The image of the first shown section; for proximity tap the updater swaps in the image of
    /// the current near-tap sensitivity.
    /// </summary>
    private void UpdateProductImage()
    {
        var shownSection = CellSectionsList.FirstOrDefault(section => section.IsVisible);
        if (shownSection is null)
        {
            return;
        }

        var imageType = _sectionImages[shownSection];
        ProductImageType = _selectedElement == SyrotecUiCustomisationElementEnum.ProximityTap
            ? _gestureCellUpdater.GetUpdatedImageType(_selectedPart, imageType)
            : imageType;
    }

    private void OnItemTapped(CommandActionCellViewModel item)
    {
        BackgroundTask.RunNonBlocking(HandleItemTappedAsync(item));
    }

    private async Task HandleItemTappedAsync(CommandActionCellViewModel item)
    {
        await _gestureCellUpdater.HandleItemTappedAsync(CellSectionsList, item);
        UpdateProductImage();
    }

    /// <summary>
    /// The side a toggle switches is the part of the section that holds it.
    /// </summary>
    private void OnItemToggled(SwitchActionCellViewModel item)
    {
        var side = CellSectionsList.FirstOrDefault(section => section.Cells.Contains(item))?.Part ?? _selectedPart;
        BackgroundTask.RunNonBlocking(HandleItemToggledAsync(item, side));
    }

    private async Task HandleItemToggledAsync(SwitchActionCellViewModel item, SyrotecUiCustomisationPartEnum side)
    {
        await _gestureCellUpdater.HandleItemToggledAsync(CellSectionsList, item, side);
        UpdateProductImage();
    }

    private void SetUpUpdateNotification()
    {
        RequiresUpdateNotificationVM.FeatureFontIcon = FontImageEnum.IconWarning;
        RequiresUpdateNotificationVM.Headline = FeatureResources.GeneralRequiresSoftwareUpdate;
        RequiresUpdateNotificationVM.DescriptionTextVM.Text = FeatureResources.UpdateToUseFeature
            .SafeFormat(_product?.FriendlyName ?? string.Empty);
        RequiresUpdateNotificationVM.HeroButtonViewModel.Text = FeatureResources.GeneralUpdate;
        RequiresUpdateNotificationVM.HeroButtonViewModel.Command = new RelayCommand(NavigateToUpdatePage);
        RequiresUpdateNotificationVM.BackgroundColour = RalvinexColors.ActionGrey;
    }

    private void NavigateToUpdatePage()
    {
        // Background updates need the current update state, which only an ISyrotecProduct holds.
        if (_product?.ProductInfo?.SupportsBackgroundUpdates() is true && _product is ISyrotecProduct syrotecProduct)
        {
            AppServices.Navigation.NavigateToSoftwareUpdateView(syrotecProduct.ProductInfo?.JabberId,
                syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState);
        }
        else
        {
            AppServices.Navigation.NavigateToCheckSoftwareUpdate(_product?.ProductInfo?.JabberId);
        }
    }
}
