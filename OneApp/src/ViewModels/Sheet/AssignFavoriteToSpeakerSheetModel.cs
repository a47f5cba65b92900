/*
 * Builds a sheet that lets the user assign the given content item to one of the selected product's
 * presets. The sheet exposes the command cells of a SpeakerFavoriteAssigner and shows a headline
 * built from the passed title. When the assigner reports completion, the sheet first asks to be
 * dismissed and then forwards the result to the caller's optional command. Presets are fetched
 * from the speaker only when the caller supplied none.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Preset;
using OneApp.Helpers;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.ViewModels.Sheet
{
    public class AssignFavoriteToSpeakerSheetModel
    {
        private readonly SpeakerFavoriteAssigner _assigner;
        private readonly ICommand _assignedSpeakerFavoriteFinishedCommand;
        private readonly Dictionary<PresetKey, PresetData> _latestRetrievedPresets;
        
        public AssignFavoriteToSpeakerSheetModel(IAppManagers appManagers, INewMusicManager musicManager, IContentItem playlist, string title, Command<ResultBlock<PresetKey>> assignedSpeakerFavoriteFinishedCommand = null, Dictionary<PresetKey,PresetData> latestRetrievedPresets = null)
        {
            _assignedSpeakerFavoriteFinishedCommand = assignedSpeakerFavoriteFinishedCommand;
            _latestRetrievedPresets = latestRetrievedPresets;
            // The assigner reports back to this sheet's own handler, not directly to the caller's
            // command, so dismissal can run first; latestRetrievedPresets may be null here.
            _assigner = new SpeakerFavoriteAssigner(appManagers, musicManager, playlist,
                    new Command<ResultBlock<PresetKey>>(FinishedAssigningSpeakerFavorite), latestRetrievedPresets);

            HeadlineVM = new RalvinexHeadlineViewModel();
            HeadlineVM.MetaHeadlineVM.Text = title;
            HeadlineVM.HeadlineVM.Text = FeatureResources.NetRadioItemAssignToPreset;

            // Stays null when no product is selected.
            ProductInfo = appManagers.ProductManager.SelectedProduct?.ProductInfo;
        }

        /// <summary>
        /// Assigned from outside after construction; if left null, finishing skips the dismissal
        /// request.
        /// </summary>
        public ICommand RequestSheetDimissedFromModelCommand { get; set; }

        public ProductInfo ProductInfo { get; }

        public RalvinexHeadlineViewModel HeadlineVM { get; }

        public List<CommandActionCellViewModel> AssignFavoriteCommandCells => _assigner.AssignFavoriteCommandCells;

        public async Task LoadSpeakerPresetInformationIfNeededAsync()
        {
            // Supplied presets are used as they are, so the speaker is queried only when none were
            // passed in.
            if (_latestRetrievedPresets is null)
            {
               await _assigner.UpdateFavoriteCellsWithCurrentSpeakerPresetsAsync();
            }
        }


        private void FinishedAssigningSpeakerFavorite(ResultBlock<PresetKey> result)
        {
            // Both commands are optional, and the dismissal request always runs before the result
            // reaches the caller.
            RequestSheetDimissedFromModelCommand?.TryExecute();
            _assignedSpeakerFavoriteFinishedCommand?.TryExecute(result);
        }
    }
}
