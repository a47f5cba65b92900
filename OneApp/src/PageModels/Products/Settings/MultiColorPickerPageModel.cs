/*
 * Drives the product color step of the setup flow. On view initialization it reads two
 * JSON-encoded navigation parameters, one for hiding the back button and one for the footer button
 * text. It then takes the color list from the setup conductor's parameters and sets pan-and-zoom
 * and the page title from the first color's material. After that it preselects either the color
 * whose ID matches the product's "cover" entry or the first color. Tapping a color updates the
 * selected flags and the shown image. Next advances the flow with a multi-color or single-color
 * parameter, or exits setup when nothing is selected.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.ViewModels.Products;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Color;
using OneApp.Core.Models.Setup;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using System.Collections.Generic;
using System.Text.Json;
using OneApp.Helpers;

namespace OneApp.PageModels.Products.Settings;

public class MultiColorPickerPageModel : ImageContentArchetypeViewModel
{
    public const string HideBackButtonParameterKey = "HideBackButtonParameterKey";
    public const string ShouldShowSaveButtonParameterKey = "ShouldShowSaveButtonParameterKey";

    /// <summary>
    /// Used both as the key read from the product's color map and as the placement passed when a
    /// single color parameter is created, so the two must stay the same.
    /// </summary>
    private const string CurrentColorPlacement = "cover";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MultiColorPickerPageModel));

    private readonly bool _forceHaveBackButton;
    private readonly IAssetDataStorage _assetDataStorage;

    private ProductColorViewModel _selectedColor;
    private bool _hideBackButton;
    private List<ProductColorViewModel> _colors = [];

    /// <summary>
    /// Starts at pan (0, 0) and zoom 1, and keeps this value when SetPanAndZoom returns early
    /// because the first color has no material.
    /// </summary>
    private PanAndZoomType _panAndZoom = new(new PanType(0, 0), 1);

    public RelayCommand<ProductColorViewModel> ColorSelectedCommand { get; }

    public RelayCommand? NextCommand { get; }

    public float HighResZoomLevel { get; } = 2f;

    public MultiColorPickerPageModel(CoreDeviceInformation deviceInformation, IAssetDataStorage assetDataStorage)
    {
        _assetDataStorage = assetDataStorage;
        ColorSelectedCommand = new RelayCommand<ProductColorViewModel>(ColorSelected);
        // Computed once at construction: it is true only when setup started automatically on an
        // Android device.
        _forceHaveBackButton = SetupConductor.Parameters.StartType == SetupStartType.Automatic && deviceInformation.PlatformType == PlatformType.Android;
        NextCommand = new RelayCommand(Next);
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, NextCommand);
    }

    public event EventHandler? LeavingColorPickerViewPhase;

    public override BackButtonTypesEnum BackButtonType
    {
        get
        {
            // The back button shows unless the hide parameter was true, and even then the forced
            // case keeps it; for example, hide true on Android with automatic start still gives
            // HaveBackButton.
            if (!_hideBackButton)
            {
                return BackButtonTypesEnum.HaveBackButton;
            }

            return !_forceHaveBackButton ? BackButtonTypesEnum.DoesntHaveBackButton : BackButtonTypesEnum.HaveBackButton;
        }
    }

    public List<ProductColorViewModel> Colors
    {
        get => _colors;
        private set => Set(ref _colors, value);
    }

    public ProductColorViewModel SelectedColor
    {
        get => _selectedColor;
        set => Set(ref _selectedColor, value);
    }

    public PanAndZoomType PreviousPanAndZoomType { get; private set; }

    public PanAndZoomType NextPanAndZoomType { get; private set; }

    public PanAndZoomType PanAndZoom
    {
        get => _panAndZoom;
        set => Set(ref _panAndZoom, value);
    }

    public bool IsAnimating { get; set; }

    public string AssetPackageName { get; private set; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Parameter values are JSON text, so "true" or "false" become a bool, and a value that is
        // not valid JSON makes JsonSerializer throw; a missing key leaves the flag false.
        if (parameters.ContainsKey(HideBackButtonParameterKey))
        {
            _hideBackButton = JsonSerializer.Deserialize<bool>(parameters[HideBackButtonParameterKey]);
        }

        if (parameters.ContainsKey(ShouldShowSaveButtonParameterKey))
        {
            var shouldShowSaveButton = JsonSerializer.Deserialize<bool>(parameters[ShouldShowSaveButtonParameterKey]);
            // Without this key the button keeps the GeneralNext text set in the constructor.
            FooterViewModel.Primary.Text = shouldShowSaveButton ? FeatureResources.AccountSettingsSave : FeatureResources.GeneralNext;
        }

        var color = SetupConductor.Parameters.Product.ProductInfo.ColorMap;
        var productType = ProductTypeFactory.GetByProductInfo(SetupConductor.Parameters.ProductInfo);
        AssetPackageName = _assetDataStorage.GetAssetPackageName(productType);
        // The generic title is set first so that SetPanAndZoom can replace it with a
        // material-specific one. Colors must be assigned before SetPanAndZoom and
        // PrepareSelectedColor, because both read the list.
        PageTitle = FeatureResources.PageTitleColor;
        Colors = SetupConductor.Parameters.Colors;
        SetPanAndZoom(Colors);

        PrepareSelectedColor(color);

        return base.OnViewInitializedAsync(parameters);
    }

    protected override void OnExitSetup()
    {
        LeavingColorPickerViewPhase?.Invoke(this, null);
    }

    // If we should preselect color when the page is loaded
    private void PrepareSelectedColor(Dictionary<string, string> color)
    {
        if (color is not null && color.ContainsKey(CurrentColorPlacement))
        {
            // When the map has a cover entry but no color matches it, SelectedColor becomes null
            // and the first color is not used as a fallback.
            SelectedColor = Colors.FirstOrDefault(x => x.ColorId.Equals(color[CurrentColorPlacement]));
        }
        else
        {
            // If not just select the first color in the list
            SelectedColor = Colors.FirstOrDefault();
        }

        if (SelectedColor is not null)
        {
            // Only the chosen color is flagged here, and the flags of the other colors are left as
            // they are.
            SelectedColor.IsSelected = true;
        }
    }

    private void SetPanAndZoom(IList<ProductColorViewModel> colors)
    {
        var productType = ProductTypeFactory.GetByProductInfo(SetupConductor.Parameters.ProductInfo);
        // Only the first color's material decides the pan-and-zoom values and the title, and an
        // empty list counts as a null material.
        var material = colors.FirstOrDefault()?.Material;

        if (material == null)
        {
            _logger.Warn($"Material is null for product {SetupConductor.Parameters.Product.ProductInfo}");
            return;
        }

        PreviousPanAndZoomType = ColorPickerPanAndZoomMapper.GetPreviousPanAndZoomType(material, productType);
        PanAndZoom = ColorPickerPanAndZoomMapper.GetPanAndZoomType(material, productType);
        NextPanAndZoomType = ColorPickerPanAndZoomMapper.GetNextPanAnZoomType(material, productType);
        // Combined and any unlisted material give an empty title, which replaces the generic one
        // set during initialization.
        PageTitle = material switch
        {
            Material.Fabric => FeatureResources.PageTitleColorFabric,
            Material.Combined => string.Empty,
            Material.Panel => FeatureResources.PageTitleColorPanels,
            Material.Aluminium => FeatureResources.PageTitleColorAluminium,
            _ => string.Empty
        };
    }

    private async void Next()
    {
        // Presses that arrive while IsAnimating is set are ignored, so the flow does not advance
        // during an animation.
        if (IsAnimating)
        {
            return;
        }

        if (SelectedColor is not null)
        {
            TaskParams.ProductParameter parameter;

            // A color with sub colors produces a multi-color parameter, and
            // LeavingColorPickerViewPhase is not raised in that branch; it is raised only for a
            // single color.
            if (SelectedColor.Sub is not null)
            {
                parameter = TaskParams.CreateMultiColorParameter(SelectedColor.Sub);
            }
            else
            {
                parameter = TaskParams.CreateColorParameter(SelectedColor.ColorId, CurrentColorPlacement);
                LeavingColorPickerViewPhase?.Invoke(this, null);
            }

            await SetupConductor.NextComponentAsync(parameter);
            return;
        }

        // With no selection, for example an empty color list or an unmatched cover ID, Next leaves
        // the setup flow instead of advancing.
        await SetupConductor.ExitSetupFlowAsync();
    }

    private void ColorSelected(ProductColorViewModel selectedColor)
    {
        SelectedColor = selectedColor;
        ImageData = SelectedColor.ProductImage;

        foreach (var color in Colors)
        {
            // Every color is re-flagged through ProductColorViewModel.Comparison, which clears the
            // previous selection and marks the new one.
            color.IsSelected = ProductColorViewModel.Comparison(color, selectedColor);
        }
    }
}
