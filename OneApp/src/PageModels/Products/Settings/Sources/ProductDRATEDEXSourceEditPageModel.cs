/*
 * Edits one product source: navigation parameters name the product and source, loading fetches
 * that source's settings, and changes are saved at once. OnViewInitializedAsync resolves the
 * product from the parameters, and a later OnDerivedLoadAsync fetches data only if that product
 * was found. Loading fills the name field, the lip-sync slider and the sound-mode grid from the
 * matching remote source. Losing focus on the name field saves the name, a slider change saves the
 * delay, and a grid selection change saves the sound mode.
 */
#nullable enable
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models.Sound;
using OneApp.Common;
using OneApp.Controls.ViewModels.Common;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.Source;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Source = OneApp.Core.Models.Product.Source.Source;

namespace OneApp.PageModels.Products.Settings.Sources;

public class ProductDRATEDEXSourceEditPageModel : ContentArchetypeViewModel
{
    #region Private Fields

    /// <summary>
    /// OnViewInitializedAsync reads these keys by direct indexing, so a parameter set missing any
    /// of them throws KeyNotFoundException.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";
    public const string ContentIdKey = "ContentIdKey";
    public const string ContentTitleKey = "ContentTitleKey";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductDRATEDEXSourceEditPageModel));

    /// <summary>
    /// The name starts as the navigation title, then becomes the stored name and changes after each
    /// successful rename, so unchanged names are not saved again.
    /// </summary>
    private string? _selectedSourceId;
    private string? _selectedSourceName;

    private IProductList _productList;
    private ISoundManager _soundManager;

    private IProduct? _product;
    /// <summary>
    /// Stays null until loading finds a source whose Id matches _selectedSourceId, and every save
    /// method does nothing while it is null.
    /// </summary>
    private Source? _selectedSource;
    private FormFieldViewModel _sourceCellVM;
    private FloatingSliderViewModel _lipSyncSliderVM;

    private List<GridSelectableItemViewModel> _soundModes = [];
    private bool? _supportsSoundDelayChange;

    #endregion

    #region Observable Properties

    public FormFieldViewModel SourceCellVM => _sourceCellVM;

    public FloatingSliderViewModel LipSyncSliderVM => _lipSyncSliderVM;

    public string BodyText => FeatureResources.SourcesEditDescription;
    public string SoundModesHeader => FeatureResources.PresetsHeader;
    public string LipSyncHeader => FeatureResources.ProductInfoSourceLipSyncLabel;

    public bool? SupportsSoundDelayChange
    {
        get => _supportsSoundDelayChange;
        private set => Set(ref _supportsSoundDelayChange, value);
    }

    public List<GridSelectableItemViewModel> SoundModes
    {
        get => _soundModes;
        private set => Set(ref _soundModes, value);
    }

    #endregion

    #region Constructors

    public ProductDRATEDEXSourceEditPageModel(
            IProductList productList,
            ISoundManager soundManager)
    {
        PageTitle = FeatureResources.SourcesEditTitle;

        _productList = productList;
        _soundManager = soundManager;

        // The name is saved only when the entry loses focus, not on each keystroke.
        var editVM = new EntryInputViewModel
        {
            LostFocusCommand = new RelayCommand(SaveSourceNameAsync)
        };

        _sourceCellVM = new FormFieldViewModel(editVM)
        {
            Title = FeatureResources.RemoteControlLabelSource
        };

        // The slider runs from 0 to 300 and starts at 0, and each value change calls SaveLipSync
        // straight away.
        _lipSyncSliderVM = new FloatingSliderViewModel(FeatureResources.ProductInfoSourceLipSyncLabel, 0, 300, 0)
        {
            ValueChangedCommand = new Command<int>(SaveLipSync)
        };
    }

    #endregion

    #region Lifecycle

    protected override async Task OnDerivedLoadAsync()
    {
        if (_product is not null)
        {
            // _product is null unless OnViewInitializedAsync resolved it, and in that case nothing
            // is fetched.
            await SourceListChangedAsync();
        }

        // Subscribing after the fetch attaches handlers to the newly built items, and unload
        // detaches them from the same list.
        SoundModes.ForEach(x => x.IsSelectedChanged += OnSoundModeIsSelectedChanged);

        await base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        SoundModes.ForEach(x => x.IsSelectedChanged -= OnSoundModeIsSelectedChanged);

        return base.OnDerivedUnloadAsync();
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters[JabberIdKey];
        _selectedSourceId = parameters[ContentIdKey];
        _selectedSourceName = parameters[ContentTitleKey];

        _product = _productList.ResolveByJabberId(jabberId);

        return base.OnViewInitializedAsync(parameters);
    }

    #endregion

    #region Private Helpers

    private async Task LoadSoundModesAsync()
    {
        var modes = await _soundManager
            .GetSoundModeSetup(_product!)
            .GetAvailableSoundModesAsync();
        // A source with no sound mode is matched as id 0.
        var selectedId = _selectedSource?.SoundMode ?? 0;

        if (modes is not null)
        {
            // Each mode's Id becomes the item id as a string, and only the mode equal to
            // selectedId starts selected.
            SoundModes = modes.Select(x => new GridSelectableItemViewModel(
                x.Id.ToString(), x.Name, x.Id == selectedId)).ToList() ?? [];
        }
    }

    private async Task SourceListChangedAsync()
    {
        // Fetching needs the product and both the source id and name from navigation.
        if (_product is not null && !string.IsNullOrEmpty(_selectedSourceName) && !string.IsNullOrEmpty(_selectedSourceId))
        {
            using (PageLoader.CreateLoadingScope())
            {
                var allSources = await _product.Sources!.GetAllRemoteSourcesAsync(true, false);
                // An empty or null result leaves the current field values as they were.
                if (allSources != null && allSources.Any())
                {
                    _selectedSource = allSources.FirstOrDefault(x => x.Id == _selectedSourceId);
                    if (_selectedSource is not null)
                    {
                        // A null capability counts as unsupported, and the lip-sync slider is
                        // shown only when delay changes are supported.
                        SupportsSoundDelayChange = _selectedSource.SupportsSoundDelayChange ?? false;
                        LipSyncSliderVM.IsVisible = _supportsSoundDelayChange ?? false;
                        LipSyncSliderVM.Value = _selectedSource.SoundDelay ?? 0;
                        // Storing the fetched name keeps SaveSourceNameAsync from treating it as
                        // an edit.
                        SourceCellVM.ActionViewModel.Value = _selectedSourceName = _selectedSource.SourceName;
                        await LoadSoundModesAsync();
                    }
                }
            }
        }
    }

    private void OnSoundModeIsSelectedChanged(object? sender, bool e)
    {
        // Whichever item raised the event, this saves the first item that is currently selected,
        // and if none is selected nothing is saved.
        var item = SoundModes.FirstOrDefault(p => p.IsSelected);
        if (item is not null)
        {
            SaveSelectedPreset(item?.Id);
        }
    }

    private async void SaveSelectedPreset(string? presetId)
    {
        if (_product is not null && _selectedSource is not null)
        {
            // presetId is the sound mode's Id as text, taken from the grid item.
            await _product.Sources!.SetSoundModeAsync(_selectedSource.Id, presetId);
        }
    }

    private async void SaveLipSync(int delay)
    {
        if (_product is not null && _selectedSource is not null)
        {
            await _product.Sources!.SetSoundDelayAsync(_selectedSource.Id, delay);
        }
    }

    private async void SaveSourceNameAsync()
    {
        // For example, if the stored name is "TV" and the field still reads "TV", no call is made,
        // and an empty field is never saved.
        if (string.IsNullOrEmpty(_sourceCellVM.ActionViewModel.Value) ||
            _sourceCellVM.ActionViewModel.Value == _selectedSourceName)
        {
            return;
        }

        try
        {
            if (_product is not null)
            {
                var newName = _sourceCellVM.ActionViewModel.Value;
                await _product.Sources!.SetFriendlyNameAsync(_selectedSourceId!, newName);
                // This is updated only after the call succeeds. After a failure it is only logged
                // and the old name is kept, so leaving the field again tries the save once more.
                _selectedSourceName = newName;
            }
        }
        catch (Exception ex)
        {
            _logger.Warn($"Could not change the name of the source {ex}");
        }
    }

    #endregion
}
