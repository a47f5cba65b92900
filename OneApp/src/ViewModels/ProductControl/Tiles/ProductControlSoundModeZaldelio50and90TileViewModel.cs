/*
 * Shows and changes the active sound preset of a Zaldelio product through IZaldeLioManager.
 * OnInitialize loads the preset list and the selected preset, then sets the title value, the
 * direction icon and _activeSoundModeId. A tap lists the presets in a hero sheet and applies the
 * chosen one only if SetPresetAsync succeeds. A long press looks up the active preset by
 * _activeSoundModeId and hands it and the product to the manager before navigating to the edit
 * page.
 */
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models.Zaldelio;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ZaldelioPreset;
using OneApp.Strings;
using OneApp.Application.Services;
using OneApp.Core.Extensions;
using OneApp.Logging;
using OneApp.Navigation.Sheet.Interfaces;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlSoundModeZaldelio50And90TileViewModel : ProductControlTileViewModel
{
    /// <summary>
    /// Null until loading succeeds. Taps and long presses do nothing while it is null.
    /// </summary>
    private List<ZaldeLioAudioPreset> _productSoundModes;
    private readonly IZaldeLioManager _zaldelioManager;
    /// <summary>
    /// Set only after a successful write or a state refresh. The long press uses it to find the
    /// preset to edit.
    /// </summary>
    private string _activeSoundModeId;

    public ProductControlSoundModeZaldelio50And90TileViewModel(IProduct product, int column) : base(product, column)
    {
        Title = FeatureResources.GeneralSoundMode;
        ImageTypeIcon = ImageType.ZaldelioDirectionAround;
        _zaldelioManager = ServiceHelper.GetService<IZaldeLioManager>();
    }

    public override async void OnInitialize()
    {
        await EvaluateListeningModesAsync(this.Product);
        base.OnInitialize();
    }

    public override void OnTileLongPressed()
    {
        NavigateToEditListeningMode();
    }

    public override async void OnTilePressed(Microsoft.Maui.Graphics.Rect? originBounds = null)
    {
        _ = originBounds;
        // Each cell carries the preset Id as its identification object, so the sheet result can be
        // mapped back to a preset.
        var cells = _productSoundModes?.Select(x => new SelectableCellViewModel(x.FriendlyName, identificationObject: x.Id)).ToList();
        if (cells == null)
        {
            return;
        }

        var group = new SelectableCellGroupViewModel([..cells]);
        var sheet = new HeroListSheetModel(FeatureResources.GeneralSoundMode, cellGroups: [group]);
        var result = await SheetManager.DisplayHeroListSheetAsync(sheet);

        // A dismissed sheet, or a result without a string id, leaves everything unchanged.
        if (result?.IdentificationObject is string id)
        {
            if (await _zaldelioManager.SetPresetAsync(this.Product, id))
            {
                _activeSoundModeId = id;
                // If the id is not in the list, preset is null, and SetActiveSoundModeAsync then
                // shows None and clears the id again.
                var preset = _productSoundModes?.FirstOrDefault(x => x.Id == id);
                await SetActiveSoundModeAsync(preset);
            }
        }
    }

    private async Task EvaluateListeningModesAsync(IProduct product)
    {
        // Exceptions from any of the three calls are swallowed. Fields keep whatever was assigned
        // before the failure, for example a loaded list with no active preset shown.
        try
        {
            this._productSoundModes = await this._zaldelioManager.GetListeningPresetsAsync(product);
            var activeListeningMode = await this._zaldelioManager.GetSelectedListeningPresetAsync(this._productSoundModes, product);
            await this.SetActiveSoundModeAsync(activeListeningMode);
        }
        catch (Exception)
        {
            // Do nothing
        }
    }

    private void NavigateToEditListeningMode()
    {
        var currentListeningMode = _productSoundModes?.FirstOrDefault(x => x.Id == _activeSoundModeId);

        if (currentListeningMode == null)
        {
            return;
        }

        // The manager is given the product and preset before navigating, because the navigation
        // call takes no arguments.
        this._zaldelioManager.Product = this.Product;
        this._zaldelioManager.SelectedAudioPreset = currentListeningMode;
        AppServices.Navigation.NavigateToEditListeningMode();
    }

    private async Task SetActiveSoundModeAsync(ZaldeLioAudioPreset preset)
    {
        // The icon comes from a fresh device state read each time, not from the preset.
        ZaldeLioInfoBlock zaldeLioInfoBlock = await this._zaldelioManager.GetCurrentZaldeLioStateAsync(this.Product);

        this.ImageTypeIcon = this.GetImageTypeFromDirection(zaldeLioInfoBlock.LeaderDirection);
        // A null preset shows the None label and clears the active id.
        this.Value = preset?.FriendlyName ?? FeatureResources.GeneralNone;
        this._activeSoundModeId = preset?.Id;
    }

    private ImageType GetImageTypeFromDirection(ZaldeLioDirection direction)
    {
        // Directions not listed fall back to the Around icon, the same icon used for Mono.
        return direction switch
        {
            ZaldeLioDirection.Mono => ImageType.ZaldelioDirectionAround,
            ZaldeLioDirection.Center => ImageType.ZaldelioDirectionFront,
            ZaldeLioDirection.BackCenter => ImageType.ZaldelioDirectionBehind,
            ZaldeLioDirection.BackLeft => ImageType.ZaldelioDirectionBehindLeft,
            ZaldeLioDirection.Left => ImageType.ZaldelioDirectionLeft,
            ZaldeLioDirection.RightBack => ImageType.ZaldelioDirectionBehindRight,
            ZaldeLioDirection.Right => ImageType.ZaldelioDirectionRight,
            ZaldeLioDirection.Front => ImageType.ZaldelioDirectionLeftRight,
            _ => ImageType.ZaldelioDirectionAround,
        };
    }
}
