/*
 * Lets the user edit a product's equalizer bands, send each change to the product through a
 * throttle, and then save the bands into an existing preset or start a new one. Initialization
 * finds the product from a jabber id parameter, reads its current band values and, if a preset id
 * is given, finds that preset and its position in the fetched preset list. While the page is
 * loaded it listens for equalizer change events and copies them into the bound values, unless a
 * throttled write is still awaiting verification. Saving opens a menu with save and create-new
 * actions, or goes straight to creating a new preset when no preset is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Equalizer;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Timers;

namespace OneApp.PageModels.ProductSetup.Sound;

internal class EqualizerPageModel : FixedArchetypeModel
{
    public const string JabberIdParameterKey = "JabberIdParameterKey";
    public const string PresetParameterKey = "PresetParameterKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(EqualizerPageModel));
    private readonly ThrottlingExecutor<List<int>> _throttle;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<IToneTouchManager> _toneTouchManager;
    private readonly Lazy<IDialogService> _dialogService;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly IABToggleManager _abToggleManager;
    private readonly IBuildTypeManager _buildTypeManager;

    /// <summary>
    /// Backing list for the band values; code that takes values from the product assigns this field
    /// directly instead of the setter, so those values are not sent back through the throttle.
    /// </summary>
    private List<int> _equalizerValue = [];
    /// <summary>
    /// Presets from the last GetIxsavexPresetAsync call; OnEqualizerChanged indexes into this list,
    /// so it stays empty until a preset id was resolved or a save refetched it.
    /// </summary>
    private List<ToneTouchPresets> _presets = [];

    public EqualizerPageModel(Lazy<IProductList> productList,
                              Lazy<IToneTouchManager> toneTouchManager,
                              Lazy<IDialogService> dialogService,
                              Lazy<INavigationService> navigationService,
                              IABToggleManager abToggleManager,
                              IBuildTypeManager buildTypeManager)
    {
        // The throttle is given SetEqualizerOnProductAsync as its target and the value 200, and
        // receives each new band list from the EqualizerValue setter.
        _throttle = new ThrottlingExecutor<List<int>>(SetEqualizerOnProductAsync, 200);
        _productList = productList;
        _toneTouchManager = toneTouchManager;
        _dialogService = dialogService;
        _navigationService = navigationService;
        // abToggleManager is passed through ThrowIfParameterIsNull; the other dependencies are
        // stored as given.
        _abToggleManager = abToggleManager.ThrowIfParameterIsNull(nameof(abToggleManager));
        _buildTypeManager = buildTypeManager;

        // Built once and reused by Save; its two items call PerformSaveToneTouchAsync and
        // NavigateToCreateNewToneTouch.
        PageMenuInfo = ConstructSavePresetMenuInfo();
        PageTitle = FeatureResources.PageTitleSoundEqualizer;
        IsDarkMode = true;
        FooterViewModel.UseHeroButton(FeatureResources.GeneralSave, new Microsoft.Maui.Controls.Command(Save));
    }

    public List<int> EqualizerValue
    {
        get => _equalizerValue;
        set
        {
            // Only when Set reports a change is DebugString refreshed and the new list queued for
            // the product.
            if (Set(ref _equalizerValue, value))
            {
                RaisePropertyChanged(nameof(DebugString));
                _throttle.ChangeValue(value);
            }
        }
    }

    public string DebugString => $"Values: [{string.Join(", ", EqualizerValue)}]";

    /// <summary>
    /// The debug text is shown only when the build type check and the A/B toggle are both on.
    /// </summary>
    public bool ShowDebug => _buildTypeManager.IsAppCenterOrDebug && _abToggleManager.ShowIxsavexCoordinates.IsOn;

    private IProductList ProductList => _productList.Value;

    private IToneTouchManager ToneTouchManager => _toneTouchManager.Value;

    private IDialogService DialogService => _dialogService.Value;

    private INavigationService NavigationService => _navigationService.Value;

    private IProduct Product { get; set; }

    /// <summary>
    /// -1 means no preset is resolved; IsIndexOnProduct rejects it.
    /// </summary>
    private int CurrentPresetIndex { get; set; } = -1;

    private ToneTouchPresets CurrentPreset { get; set; }

    private MenuInfo PageMenuInfo { get; set; }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Without the jabber id the method returns before Product, the band values or any preset
        // are set.
        if (!parameters.ContainsKey(JabberIdParameterKey))
            return;

        var jabberId = parameters[JabberIdParameterKey];
        Product = ProductList.ResolveByJabberId(jabberId);
        // Assigned to the field so the first read is not echoed to the product through the
        // throttle; the next line updates the bindings.
        _equalizerValue = await Product.Equalizer.GetEqualizerValuesAsync();
        RaisePropertyChanged(nameof(EqualizerValue));

        if (parameters.ContainsKey(PresetParameterKey))
        {
            string presetId = parameters[PresetParameterKey];

            // An id with no matching preset leaves CurrentPreset null and the index at -1, so the
            // title falls back and Save goes to creating a new preset.
            if (presetId is not null)
            {
                (ToneTouchPresets preset, int index)? presetTuple = await GetIxsavexPresetAsync(presetId);
                CurrentPreset = presetTuple?.preset;
                CurrentPresetIndex = presetTuple?.index ?? -1;
            }
        }

        PageTitle = CurrentPreset?.Name ?? FeatureResources.PageTitleSoundEqualizer;
        RaisePropertyChanged(nameof(DebugString));
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribed only while loaded and removed again in OnDerivedUnloadAsync.
        Product.Equalizer.EqualizerChanged += OnEqualizerChanged;
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        Product.Equalizer.EqualizerChanged -= OnEqualizerChanged;
        return base.OnDerivedUnloadAsync();
    }

    private MenuInfo ConstructSavePresetMenuInfo()
    {
        return new MenuInfo
        {
            MenuItemInfos =
            {
                new MenuItemInfo(FeatureResources.GeneralSave, PerformSaveToneTouchAsync),
                new MenuItemInfo(FeatureResources.CreateNew, NavigateToCreateNewToneTouch),
            }
        };
    }

    private async Task<(ToneTouchPresets preset, int index)?> GetIxsavexPresetAsync(string presetId)
    {
        _presets = await ToneTouchManager.GetPresetsAsync(Product, true, true);
        var preset = _presets.FirstOrDefault(p => p.Id == presetId);
        // Returns null when no preset has the id; otherwise the preset and its position in the
        // freshly fetched list, e.g. the third preset gives index 2.
        return preset is not null ? (preset, _presets.IndexOf(preset)) : null;
    }

    /// <summary>
    /// Called by the throttle as async void, so a failed write is caught and logged here because
    /// nothing awaits it.
    /// </summary>
    private async void SetEqualizerOnProductAsync(List<int> value)
    {
        var product = Product;

        // Lists of fewer than five bands are dropped without a write, e.g. a four-value list does
        // nothing.
        if (product is null || value.Count < 5)
            return;

        try
        {
            // Written with preset index -1 and true, unlike the save path, which passes the
            // resolved preset index and false.
            await product.Equalizer.SetEqualizerValuesAsync(value, -1, true);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, ex.Message);
        }
    }

    private void Save()
    {
        if (CurrentPreset is null)
        {
            NavigateToCreateNewToneTouch();
            return;
        }

        DialogService.ShowDialogMenu(PageMenuInfo.MenuItemInfos.ToList());
    }

    private async void PerformSaveToneTouchAsync()
    {
        if (CurrentPreset is null)
            return;

        try
        {
        // The loading scope covers the save, the refetch, the optional product write and the
        // navigation back.
        using (PageLoader.CreateLoadingScope())
        {
            // Copies each of the current preset's other properties shown here and replaces only
            // Equalizer with the current band values.
            ToneTouchPresets updatedPreset = new()
            {
                DefaultName = CurrentPreset.DefaultName,
                Id = CurrentPreset.Id,
                Equalizer = EqualizerValue,
                Name = CurrentPreset.Name,
                Original = CurrentPreset.Original,
                CanBeDeleted = CurrentPreset.CanBeDeleted,
                CanBeReset = CurrentPreset.CanBeReset,
            };

            await ToneTouchManager.SavePresetAsync(Product, updatedPreset, true);
            (ToneTouchPresets preset, int index)? presetTuple = await GetIxsavexPresetAsync(CurrentPreset.Id);
            CurrentPreset = presetTuple?.preset;
            CurrentPresetIndex = presetTuple?.index ?? -1;

            if (IsIndexOnProduct(CurrentPresetIndex))
            {
                await Product.Equalizer.SetEqualizerValuesAsync(EqualizerValue, CurrentPresetIndex, false);
            }

            // Goes back one page only after every step above succeeded; on an exception the error
            // is logged and the page stays open.
            NavigationService.GoBack(1);
        }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, ex.Message);
        }
    }

    /// <summary>
    /// True only for products with on-product presets and an index from 0 to 2, e.g. 2 passes while
    /// 3 or -1 fail.
    /// </summary>
    private bool IsIndexOnProduct(int index) => Product.ProductType.Capabilities.PortableAudioCapabilities.HasEqualizerPresetsOnProduct && index >= 0 && index <= 2;

    private void NavigateToCreateNewToneTouch()
    {
        // The new preset carries only the current band values.
        ToneTouchPresets preset = new()
        {
            Equalizer = EqualizerValue,
        };

        NavigationService.NavigateToCreateListeningModeLegacy(preset, Product.ProductInfo.JabberId, true);
    }

    private void OnEqualizerChanged(object sender, EqualizerChangedEvent e)
    {
        // While the throttle reports a pending verification, events are dropped so product values
        // do not overwrite the values the user just set.
        if (_throttle.VerificationPending)
        {
            return;
        }

        // Assigned to the field rather than the setter so the product's own values are not queued
        // back to it.
        _equalizerValue = e.Bands;
        RaisePropertyChanged(nameof(EqualizerValue));

        // The preset switches only for a valid on-product index that differs from the current one
        // and lies within _presets, so an empty list blocks any switch.
        if (IsIndexOnProduct(e.Index) && CurrentPresetIndex != e.Index && e.Index < _presets.Count)
        {
            CurrentPreset = _presets[e.Index];
            CurrentPresetIndex = e.Index;
            PageTitle = CurrentPreset?.Name ?? FeatureResources.PageTitleSoundEqualizer;
        }
    }
}
