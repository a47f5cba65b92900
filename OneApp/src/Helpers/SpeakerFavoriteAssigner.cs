/*
 * Builds four "assign favorite" cells, one per preset slot, that store the current content item (a
 * playlist or a radio station) as a speaker preset on the selected product. The constructor
 * creates the cells and fills their subtitles from an optional preset dictionary, and
 * UpdateFavoriteCellsWithCurrentSpeakerPresetsAsync refreshes them later from the product itself.
 * Tapping a cell runs its handler, which calls SetPresetAsync with the matching key and cell.
 * SetPresetAsync shows a positive or negative notification and reports the outcome through the
 * finished command.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Preset;
using OneApp.Logging;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;

namespace OneApp.Helpers
{
    public class SpeakerFavoriteAssigner
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SpeakerFavoriteAssigner));
        private readonly IAppManagers _appManagers;
        private readonly INewMusicManager _musicManager;

        /// <summary>
        /// Passed as a TimeSpan to every cell's GuardedRelayCommand, so all four cells share the
        /// same two-second interval.
        /// </summary>
        private const int AssignFavoriteCoolDownInSec = 2;

        public SpeakerFavoriteAssigner(IAppManagers appManagers, INewMusicManager musicManager, IContentItem contentItem, Command<ResultBlock<PresetKey>> assignedFavoriteFinishedCommand, Dictionary<PresetKey, PresetData> presets = null)
        {
            _appManagers = appManagers;
            _musicManager = musicManager;
            _contentItem = contentItem;

            _assignedFavoriteFinishedCommand = assignedFavoriteFinishedCommand;

            // Each cell gets a title formatted with its slot number, a command bound to its own
            // handler, and the icon for its preset key; the four lines differ only in slot and
            // key.
            _preset01Command = new CommandActionCellViewModel(FeatureResources.GeneralFavoriteXXX.SafeFormat("1"), new GuardedRelayCommand(OnAssignPreset1, TimeSpan.FromSeconds(AssignFavoriteCoolDownInSec)), SpeakerFavoriteEvaluator.GetFavoriteIcon(PresetKey.Preset1), null, null, null, false, null, null, null, true);
            _preset02Command = new CommandActionCellViewModel(FeatureResources.GeneralFavoriteXXX.SafeFormat("2"), new GuardedRelayCommand(OnAssignPreset2, TimeSpan.FromSeconds(AssignFavoriteCoolDownInSec)), SpeakerFavoriteEvaluator.GetFavoriteIcon(PresetKey.Preset2), null, null, null, false, null, null, null, true);
            _preset03Command = new CommandActionCellViewModel(FeatureResources.GeneralFavoriteXXX.SafeFormat("3"), new GuardedRelayCommand(OnAssignPreset3, TimeSpan.FromSeconds(AssignFavoriteCoolDownInSec)), SpeakerFavoriteEvaluator.GetFavoriteIcon(PresetKey.Preset3), null, null, null, false, null, null, null, true);
            _preset04Command = new CommandActionCellViewModel(FeatureResources.GeneralFavoriteXXX.SafeFormat("4"), new GuardedRelayCommand(OnAssignPreset4, TimeSpan.FromSeconds(AssignFavoriteCoolDownInSec)), SpeakerFavoriteEvaluator.GetFavoriteIcon(PresetKey.Preset4), null, null, null, false, null, null, null, true);

            // Kept in slot order 1 to 4 so a list bound to it shows the favorites in that order.
            AssignFavoriteCommandCells = new List<CommandActionCellViewModel>() { _preset01Command, _preset02Command, _preset03Command, _preset04Command };

            // When presets is null, every subtitle keeps the value the cell was built with.
            SetPresetInformation(presets);
        }

        public List<CommandActionCellViewModel> AssignFavoriteCommandCells { get; }

        /// <summary>
        /// Read again from the currently selected product on each access, so it is null whenever no
        /// product is selected.
        /// </summary>
        private IProductPresetManager ProductPresetManager => _appManagers.ProductManager.SelectedProduct?.PresetManager;
        private readonly CommandActionCellViewModel _preset01Command;
        private readonly CommandActionCellViewModel _preset02Command;
        private readonly CommandActionCellViewModel _preset03Command;
        private readonly CommandActionCellViewModel _preset04Command;
        private readonly IContentItem _contentItem;
        private readonly Command<ResultBlock<PresetKey>> _assignedFavoriteFinishedCommand;

        public async Task UpdateFavoriteCellsWithCurrentSpeakerPresetsAsync()
        {
            // Copied to a local so the null check and the fetch use the same manager even if the
            // selected product changes in between.
            var presetManager = ProductPresetManager;
            if (presetManager == null)
            {
                return;
            }
            SetPresetInformation(await presetManager.GetPresetsAsync());
        }

        private void SetPresetInformation(Dictionary<PresetKey, PresetData> presets)
        {
            SetCurrentContentText(_preset01Command, presets, PresetKey.Preset1);
            SetCurrentContentText(_preset02Command, presets, PresetKey.Preset2);
            SetCurrentContentText(_preset03Command, presets, PresetKey.Preset3);
            SetCurrentContentText(_preset04Command, presets, PresetKey.Preset4);
        }

        /// <summary>
        /// These handlers are async void, so the bool from SetPresetAsync is discarded; the outcome
        /// reaches callers only through notifications and the finished command.
        /// </summary>
        private async void OnAssignPreset1() => await SetPresetAsync(PresetKey.Preset1, _preset01Command);
        private async void OnAssignPreset2() => await SetPresetAsync(PresetKey.Preset2, _preset02Command);
        private async void OnAssignPreset3() => await SetPresetAsync(PresetKey.Preset3, _preset03Command);
        private async void OnAssignPreset4() => await SetPresetAsync(PresetKey.Preset4, _preset04Command);

        private async Task<bool> SetPresetAsync(PresetKey presetKey, CommandActionCellViewModel command)
        {
            // Returns early without a notification and without running the finished command, so
            // callers get no result for this case.
            if (ProductPresetManager == null || _contentItem == null)
            {
                return false;
            }

            // The preset manager takes a one-based slot number, so the enum value is shifted up by
            // one: a key whose value is 2 is sent as slot 3.
            var calculatedPresetNumber = (int) presetKey + 1; // Zero indexed enum

            var success = false;
            string title = string.Empty;
            switch (_contentItem)
            {
                case AppPlaylist playlist:
                    success = await ProductPresetManager.SetPlaylistPresetAsync(calculatedPresetNumber, playlist.Id, playlist.Title, _musicManager.SelectedMusicProvider, null);
                    title = playlist.Title;
                    break;
                case AppRadio radio:
                    success = await ProductPresetManager.SetNetRadioPresetAsync(calculatedPresetNumber, radio.Id, radio.Title, null);
                    title = radio.Title;
                    break;
                // Any other content type leaves success false, so the user sees the failure
                // notification and the finished command gets Failed.
                default:
                    _logger.Debug(() => "Cannot set Mozart preset for unexpected content item type");
                    break;
            }

            if (success)
            {
                // The subtitle changes only on success, so a failed assignment leaves the cell
                // showing its previous preset title.
                command.SubTitle = title;
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.SpeakerFavoriteAssignerNotificationSuccess, NotificationType.Positive));
                // The finished command runs 300 ms after the success notification is shown.
                await Task.Delay(300);
                _assignedFavoriteFinishedCommand?.TryExecute(ResultBlock<PresetKey>.Success(presetKey));
            }
            else
            {
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.SpeakerFavoriteAssignerNotificationFailed, NotificationType.Negative));
                _assignedFavoriteFinishedCommand?.TryExecute(ResultBlock<PresetKey>.Failed());
            }
            return success;
        }

        private void SetCurrentContentText(CommandActionCellViewModel commandCell, Dictionary<PresetKey, PresetData> currentPresets, PresetKey presetKey)
        {
            // A null dictionary or a missing key leaves the subtitle unchanged, but a key mapped
            // to null data clears it to null.
            if (currentPresets != null && currentPresets.TryGetValue(presetKey, out var presetData))
            {
                commandCell.SubTitle = presetData?.Title;
            }
        }
    }
}
