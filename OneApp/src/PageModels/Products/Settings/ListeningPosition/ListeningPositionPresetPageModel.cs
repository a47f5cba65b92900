/*
 * Setup-flow page for choosing a speaker preset. A single row opens a bottom sheet with "None" and
 * the numbers 1 to 20, and the picked text becomes the row's InfoValue. On confirm, that text is
 * parsed, and if it is a number it is written to the setup parameters as the preset to use; the
 * flow then advances. The sheet manager is resolved lazily, on the first sheet opening.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Products.Settings.ListeningPosition
{
    internal class ListeningPositionPresetPageModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Lazy defers resolving the sheet manager until OpenSheet first reads SheetManager.
        /// </summary>
        private readonly Lazy<ISheetManager> _sheetManager;
        private readonly CommandActionCellViewModel _commandActionCellViewModel;

        /// <summary>
        /// Holds 21 entries: "None" at index 0, then "1" through "20".
        /// </summary>
        private readonly List<string> _selectableList = new();

        public ListeningPositionPresetPageModel(Lazy<ISheetManager> sheetManager)
        {
            _sheetManager = sheetManager;
            PageTitle = SpeakerPresetText;
            var openBottomSheetCommand
            = new GuardedRelayCommand(OpenSheet);

            ConfirmCommand
            = new GuardedRelayCommand(Confirm);

            _commandActionCellViewModel =
            new(title: SpeakerPresetText,
                command: openBottomSheetCommand,
                rightImage: ImageType.RightArrow,
                isChevronVisible: true)
            { InfoValue = FeatureResources.GeneralNone };

            CreateSelectableList();

            FooterViewModel.IsStatic = true;
            FooterViewModel.UseSecondaryButton(ButtonText,
                                 ConfirmCommand);
        }

        public GuardedRelayCommand ConfirmCommand { get; }

        public CommandActionCellViewModel CommandActionCellViewModel => _commandActionCellViewModel;

        public string BodyText => FeatureResources.ListeningPositionPresetBodyText;

        public string DescriptionText
        {
            get
            {
                // When there are no setup parameters, the description is shown as if a Zaldelio 50
                // or Zaldelio 90 were included.
                var hasIncludedZaldelio50OrZaldelio90 = SetupConductor.Parameters?.HasIncludedZaldelio50OrZaldelio90 ?? true;
                // The description is blank only when parameters exist and report that neither
                // model is included.
                if (!hasIncludedZaldelio50OrZaldelio90)
                {
                    return string.Empty;
                }

                return FeatureResources.ListeningPositionPresetDescriptionText;
            }

        }

        public string ButtonText => FeatureResources.GeneralConfirm;

        private string SpeakerPresetText => FeatureResources.ListeningPositionPresetSpeakerPresetText;

        private ISheetManager SheetManager => _sheetManager.Value;

        private async void OpenSheet()
        {
            // The current InfoValue is passed as the preselected item, and the returned value
            // replaces it.
            var selectedValue = await SheetManager
            .DisplaySelectListAsync(SpeakerPresetText,
                                    _selectableList,
                                    _commandActionCellViewModel?.InfoValue);
            if (_commandActionCellViewModel != null)
            {
                _commandActionCellViewModel.InfoValue = selectedValue;
            }
        }

        private async void Confirm()
        {
            // "7" parses to 7 and is stored. "None" fails to parse, so any value already in
            // PresetNumberToUse is kept, yet the flow still advances.
            if (Int32.TryParse(_commandActionCellViewModel?.InfoValue, out var result))
            {
                SetupConductor.Parameters.PresetNumberToUse = result;
            }
            await SetupConductor.NextComponentAsync();
        }

        private void CreateSelectableList()
        {
            // Adds "1" to "20"; the bound i < 21 makes 20 the last value.
            for (var i = 1; i < 21; i++)
            {

                _selectableList.Add($"{i}");
            }
            // Inserting after the loop puts "None" first, ahead of the numbers.
            _selectableList.Insert(0, FeatureResources.GeneralNone);
        }
    }
}
