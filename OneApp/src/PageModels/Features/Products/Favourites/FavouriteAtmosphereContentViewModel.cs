/*
 * Edits the atmosphere part of a favourite preset: a sound mode, a listening position and a
 * volume, each with its own on/off switch. ViewInializedAsync loads presets and listening
 * positions from the product, builds the selectable item lists, applies the preset's stored values
 * and only then attaches selection handlers; ViewFinalized detaches them again. Selection changes,
 * switch changes that affect stored values and a finished volume drag are written into
 * AtmosphereSettings and announced through AtmosphereChanged. A switched-off section is stored as
 * null.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Common;
using OneApp.Controls.ViewModels.Common;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Preset;
using OneApp.Core.Models.Product.Services;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Helpers.LocalizationSystem;
using OneApp.Helpers.Media.Ixsavex;
using OneApp.Strings;
using OneApp.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.PageModels.Features.Products.Favourites
{
    public class FavouriteAtmosphereContentViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved through Value only when ViewInializedAsync runs.
        /// </summary>
        private readonly Lazy<IToneTouchManager> _toneTouchManager;
        private bool _isSoundModeEnabled;
        private bool _isListeningPositionEnabled;
        private bool _gotListeningPositions;
        private bool _isVolumeEnabled;
        private int _sliderVolume;
        private List<GridSelectableItemViewModel> _soundModes = new List<GridSelectableItemViewModel>();
        private List<SelectableItemViewModel> _listeningModes = new List<SelectableItemViewModel>();

        public FavouriteAtmosphereContentViewModel(Lazy<IToneTouchManager> toneTouchManager)
        {
            _toneTouchManager = toneTouchManager;
            VolumeChangeEndedCommand = new RelayCommand(VolumeChangeEnded);
            AtmosphereSettings = new AtmosphereSettings();
        }

        /// <summary>
        /// Raised with null event args, so handlers must read AtmosphereSettings to get the new
        /// values.
        /// </summary>
        public event EventHandler AtmosphereChanged;

        public RelayCommand VolumeChangeEndedCommand { get; }

        public string SoundModeHeader => FeatureResources.GeneralSoundMode;

        public string ListeningModeHeader => FeatureResources.GeneralListeningPosition;

        public string VolumeHeader => FeatureResources.GeneralVolume;

        /// <summary>
        /// ViewInializedAsync may replace this with the preset's own instance, so later edits are
        /// written into that same object.
        /// </summary>
        public AtmosphereSettings AtmosphereSettings { get; private set; }

        /// <summary>
        /// Setting false clears every sound-mode selection; setting true only updates the settings
        /// when an item is already selected.
        /// </summary>
        public bool IsSoundModeEnabled
        {
            get => _isSoundModeEnabled;
            set
            {
                if (Set(ref _isSoundModeEnabled, value))
                {
                    HandleSoundModeEnabledChanged();
                }
            }
        }

        public List<GridSelectableItemViewModel> SoundModes
        {
            get => _soundModes;
            private set => Set(ref _soundModes, value);
        }

        public bool IsListeningPositionEnabled
        {
            get => _isListeningPositionEnabled;
            set
            {
                if (Set(ref _isListeningPositionEnabled, value))
                {
                    HandleListeningPositionEnabledChanged();
                }
            }
        }

        public List<SelectableItemViewModel> ListeningPositions
        {
            get => _listeningModes;
            private set => Set(ref _listeningModes, value);
        }

        public bool GotListeningPositions
        {
            get => _gotListeningPositions;
            private set => Set(ref _gotListeningPositions, value);
        }

        public bool IsVolumeEnabled
        {
            get => _isVolumeEnabled;
            set
            {
                if (Set(ref _isVolumeEnabled, value))
                {
                    UpdateAtmosphereSettingsEnabledStates();
                }
            }
        }

        /// <summary>
        /// Moving the slider only updates the displayed text; AtmosphereSettings takes the value in
        /// VolumeChangeEnded.
        /// </summary>
        public int SliderVolume
        {
            get => _sliderVolume;
            set
            {
                if (Set(ref _sliderVolume, value))
                {
                    RaisePropertyChanged(nameof(SliderVolumeText));
                }
            }
        }

        public string SliderVolumeText => $"{SliderVolume}";

        public async Task ViewInializedAsync(IProduct product, PresetData presetData)
        {
            // A missing preset or missing settings yields a fresh, empty settings object.
            AtmosphereSettings = presetData?.AtmosphereSettings ?? new AtmosphereSettings();

            var soundModes = await _toneTouchManager.Value.GetPresetsAsync(product, false, true);
            var listeningPositionExtendedItems = await product.ListeningPosition.GetAllListeningPositionsAsync();

            // Range conversion runs only when the product's software version supports it, and must
            // happen before the item view models below are built from X and Y.
            if (product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(product.ProductInfo.ProductSoftwareVersion()))
            {
                await SetPresetRangesAsync(soundModes, product);
            }

            // Each preset's colour comes from its X/Y pair mapped to circle coordinates; a null
            // preset list gives an empty list.
            SoundModes = soundModes?
               .Select(x => new GridSelectableItemViewModel(
                   x.Id,
                   x.Name,
                   false,
                   color: IxsavexColorCreator.GetIxsavexSharedColor(
                        PresetColorCreator.ConvertToCircleCoords(new RalvinexPoint(x.X, x.Y)))))
               .ToList() ?? new List<GridSelectableItemViewModel>();

            // Positions without a name are dropped and never shown.
            ListeningPositions = listeningPositionExtendedItems?
               .Where(x => !string.IsNullOrEmpty(x.Name))
               .Select(x => new SelectableItemViewModel(x.Id, x.Name))
               .ToList() ?? new List<SelectableItemViewModel>();
            GotListeningPositions = ListeningPositions.Any();

            // Initial values are applied before subscribing so that preselecting items neither
            // rewrites the settings nor raises AtmosphereChanged.
            SetInitialValues(presetData);
            SubscribeToChanges();
        }

        public void ViewFinalized()
        {
            UnsubscribeToChanges();
        }

        private async Task SetPresetRangesAsync(List<ToneTouchPresets> listeningModes, IProduct product)
        {
            var listeningModeSettings = await product.ListeningMode.GetListeningModeFeatureSettingsAsync();
            // Settings are found by name; if either is missing the conversion below is skipped.
            var toneTouchXSetting = listeningModeSettings?.FirstOrDefault(x => x.Name == "toneTouchX");
            var toneTouchYSetting = listeningModeSettings?.FirstOrDefault(x => x.Name == "toneTouchY");

            // Both settings must be double-typed, otherwise the presets keep their unconverted
            // values.
            if (listeningModes != null
                && toneTouchXSetting is ListeningModeFeatureSettings<double> toneTouchX
                && toneTouchYSetting is ListeningModeFeatureSettings<double> toneTouchY)
            {
                foreach (var listeningModeItem in listeningModes)
                {
                    ToneTouchRangeHelper.ConvertValues(listeningModeItem, toneTouchX, toneTouchY);
                }
            }
        }

        [SuppressMessage("Build", "VisualStudioXamlRulesCS0386:SetBinding damit \"{x:Bind}\" verwendet wird", Justification = "<Pending>")]
        private void SetInitialValues(PresetData presetData)
        {
            // Compares the string form of the stored int id with each item Id, e.g. a stored 3
            // selects the item whose Id is "3"; with no preset nothing is selected.
            SoundModes.ForEach(x => x.IsSelected = x.Id
                                == presetData?.AtmosphereSettings?.ListeningModeId?.ToString());

            // The == true turns a missing id list into false instead of null.
            ListeningPositions.ForEach(listerningPosition => listerningPosition.IsSelected
                                = (presetData?.AtmosphereSettings?.ListeningPositionIds?.Select(x => x.ToString()))?.Contains(listerningPosition.Id) == true);

            // Falls back to 40 when the preset stores no volume.
            SliderVolume = presetData?.AtmosphereSettings?.Volume ?? 40;
            RaisePropertyChanged(nameof(SliderVolumeText));

            // Backing fields are written directly to bypass the setters, whose handlers would
            // deselect items or rewrite the settings during loading. A switch starts on only when
            // one of its items is selected.
            _isSoundModeEnabled = SoundModes?.Any(x => x.IsSelected) == true;
            RaisePropertyChanged(nameof(IsSoundModeEnabled));

            _isListeningPositionEnabled = ListeningPositions?.Any(x => x.IsSelected) == true;
            RaisePropertyChanged(nameof(IsListeningPositionEnabled));

            // The volume switch follows whether a volume is stored, not the slider; the default 40
            // is shown with the switch off.
            _isVolumeEnabled = presetData?.AtmosphereSettings?.Volume != null;
            RaisePropertyChanged(nameof(IsVolumeEnabled));
        }

        private void SubscribeToChanges()
        {
            SoundModes.ForEach(x => x.IsSelectedChanged += OnSoundModeIsSelectedChanged);
            ListeningPositions.ForEach(x => x.IsSelectedChanged += OnListeningPositionChanged);
        }

        /// <summary>
        /// Removes the handlers from the items built by the last ViewInializedAsync.
        /// </summary>
        private void UnsubscribeToChanges()
        {
            SoundModes.ForEach(x => x.IsSelectedChanged -= OnSoundModeIsSelectedChanged);
            ListeningPositions.ForEach(x => x.IsSelectedChanged -= OnListeningPositionChanged);
        }

        /// <summary>
        /// Commits the volume once per finished drag instead of on every slider step.
        /// </summary>
        private void VolumeChangeEnded()
        {
            AtmosphereSettings.Volume = SliderVolume;
            RaiseAtmosphereChanged();
        }

        /// <summary>
        /// The selection is recomputed from the whole list; the sender and isSelected are not used.
        /// </summary>
        private void OnSoundModeIsSelectedChanged(object sender, bool isSelected)
        {
            AtmosphereSettings.ListeningModeId = GetSelectedSoundModeId();
            RaiseAtmosphereChanged();
        }

        private void OnListeningPositionChanged(object sender, bool isSelected)
        {
            AtmosphereSettings.ListeningPositionIds = GetSelectedListingPositionIdAsList();
            RaiseAtmosphereChanged();
        }

        /// <summary>
        /// Enabling without a selection changes nothing yet; the next item selection updates the
        /// settings through OnSoundModeIsSelectedChanged.
        /// </summary>
        private void HandleSoundModeEnabledChanged()
        {
            if (_isSoundModeEnabled)
            {
                if (GetSelectedSoundModeId().HasValue)
                {
                    UpdateAtmosphereSettingsEnabledStates();
                }
            }
            else
            {
                // After clearing the items, the update stores null for the sound mode because the
                // switch is now off.
                DeselectAllSoundModes();
                UpdateAtmosphereSettingsEnabledStates();
            }
        }

        /// <summary>
        /// Mirrors HandleSoundModeEnabledChanged for listening positions.
        /// </summary>
        private void HandleListeningPositionEnabledChanged()
        {
            if (_isListeningPositionEnabled)
            {
                if (GetSelectedListingPositionId().HasValue)
                {
                    UpdateAtmosphereSettingsEnabledStates();
                }
            }
            else
            {
                DeselectAllListeningPositions();
                UpdateAtmosphereSettingsEnabledStates();
            }
        }

        private void UpdateAtmosphereSettingsEnabledStates()
        {
            // All three values are rewritten from the switches, e.g. sound on with item "5"
            // selected, positions off, volume on at 55 gives ListeningModeId 5,
            // ListeningPositionIds null, Volume 55.
            AtmosphereSettings.ListeningModeId = _isSoundModeEnabled ? GetSelectedSoundModeId() : null;
            AtmosphereSettings.ListeningPositionIds = _isListeningPositionEnabled ? GetSelectedListingPositionIdAsList() : null;
            AtmosphereSettings.Volume = _isVolumeEnabled ? SliderVolume : (int?)null;

            RaiseAtmosphereChanged();
        }

        private void DeselectAllSoundModes()
        {
            foreach (var listerningPosition in SoundModes)
            {
                listerningPosition.IsSelected = false;
            }
        }

        private void DeselectAllListeningPositions()
        {
            foreach (var listerningPosition in ListeningPositions)
            {
                listerningPosition.IsSelected = false;
            }
        }

        /// <summary>
        /// Uses the first selected item only; an Id that is not an integer gives null.
        /// </summary>
        private int? GetSelectedSoundModeId()
        {
            if (int.TryParse(SoundModes.FirstOrDefault(x => x.IsSelected)?.Id, out var id))
            {
                return id;
            }

            return null;
        }

        /// <summary>
        /// Holds at most one Guid; an empty list means on but nothing selected, unlike the null
        /// stored when the switch is off.
        /// </summary>
        private List<Guid> GetSelectedListingPositionIdAsList()
        {
            var result = new List<Guid>();
            var selected = GetSelectedListingPositionId();
            if (selected.HasValue)
            {
                result.Add((Guid)selected);
            }

            return result;
        }

        private Guid? GetSelectedListingPositionId()
        {
            // The selected item's Id must parse as a Guid, otherwise null is returned.
            if (Guid.TryParse(ListeningPositions.FirstOrDefault(x => x.IsSelected)?.Id, out var id))
            {
                return id;
            }

            return null;
        }

        private void RaiseAtmosphereChanged()
        {
            AtmosphereChanged?.Invoke(this, null);
        }
    }
}
