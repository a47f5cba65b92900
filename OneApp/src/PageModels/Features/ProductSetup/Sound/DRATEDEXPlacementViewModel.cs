/*
 * Shows the speaker positions from the setup parameters as a radio list, keeps each position's
 * IsSelected flag in step with the radio choice, and passes the chosen DSP filter type to the
 * setup conductor. View initialization builds the radio group and the footer state. Loading and
 * unloading attach and detach the selection handler, and the primary button runs Next. Each radio
 * option's key is the filter type's string form, and the change handler finds the position by that
 * same string, so both places must use the same conversion.
 */
using OneApp.Application.Models.ProductSetup.SpeakerPosition;
using OneApp.Application.CentralController;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Setup;
using OneApp.PageModels.Features.ProductSetup.Common;
using OneApp.Utilities.Commands;
using System.Linq;
using OneApp.Core.Extensions;
using OneApp.Core.Utils;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.PageModels.Features.ProductSetup.Sound
{
    public class DRATEDEXPlacementViewModel : ListArchetypeViewModel
    {
        private List<SpeakerPositionDSPFilterItemViewModel> _speakerPositionItems;
        private bool _isPartOfSetupFlow;
        private RadioGroupViewModel _radioGroupViewModel;
        private string _displayName;

        public DRATEDEXPlacementViewModel()
        {
            PageTitle = FeatureResources.PageTitlsolleDexPlacement;
            ListArchetypeType = ListArchetypeTypesEnum.RadioButtons;
            FooterViewModel.IsStatic = true;
            // The button text set here is replaced during view initialization by Next or Save;
            // only the command stays.
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralContinue, new GuardedRelayCommand(Next));
        }

        /// <summary>
        /// Inside the setup flow the back control cancels; when the page is opened from settings it
        /// is a plain back.
        /// </summary>
        public override BackButtonTypesEnum BackButtonType => _isPartOfSetupFlow ? BackButtonTypesEnum.Cancel : BackButtonTypesEnum.Back;

        public string BodyText => FeatureResources.SpeakerPositionLabelBody.SafeFormat(_displayName);

        public bool IsPartOfSetupFlow
        {
            get => _isPartOfSetupFlow;
            private set => Set(ref _isPartOfSetupFlow, value);
        }

        public RadioGroupViewModel RadioGroupViewModel
        {
            get => _radioGroupViewModel;
            private set => Set(ref _radioGroupViewModel, value);
        }

        #region ViewModelBase

        protected override Task OnViewInitializedAsync(System.Collections.Generic.IDictionary<string, string> parameters)
        {
            // We have to initialize the radiobuttons here after all positions are set AFTER the speaker is paired
            RadioGroupViewModel = new RadioGroupViewModel("", null);
            // A missing positions list becomes an empty list. The loop then adds no options, the
            // Any check below disables the primary button, and the change handler still has a list
            // to scan.
            _speakerPositionItems = SetupConductor.Parameters.SpeakerPositions?.Cast<SpeakerPositionDSPFilterItemViewModel>().ToList() ?? new List<SpeakerPositionDSPFilterItemViewModel>();
            foreach (var speakerPositionItem in _speakerPositionItems)
            {
                if (speakerPositionItem != null)
                {
                    // Each option's initial checked state comes from the position's IsSelected, so
                    // a position already chosen shows as selected.
                    RadioGroupViewModel.Add(new RadioActionCellViewModel(speakerPositionItem.DspFilterType.ToString(), speakerPositionItem.Name, speakerPositionItem.IsSelected));
                }
            }
            // Any start type other than FromSettings counts as the setup flow; this drives both
            // the back button type and the primary button text.
            IsPartOfSetupFlow = SetupConductor.Parameters.StartType != SetupStartType.FromSettings;
            _displayName = SetupConductor.Parameters.Product?.ProductType.DisplayName;
            FooterViewModel.Primary.Text = _isPartOfSetupFlow ? FeatureResources.GeneralNext : FeatureResources.AccountSettingsSave;
            // Continue starts enabled only when some position is already selected, which Next
            // relies on because it takes the first selected item.
            FooterViewModel.Primary.IsEnabled = _speakerPositionItems.Any(x => x.IsSelected);

            RadioList = RadioGroupViewModel;

            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnDerivedLoadAsync()
        {
            // The group is created in view initialization; the null check skips subscribing if
            // that has not happened.
            if (RadioGroupViewModel != null)
            {
                RadioGroupViewModel.RadioSelectionHasChanged += RadioGroup_ValueChanged;
            }
            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            if (RadioGroupViewModel != null)
            {
                RadioGroupViewModel.RadioSelectionHasChanged -= RadioGroup_ValueChanged;
            }
            return base.OnDerivedUnloadAsync();
        }

        #endregion

        #region Private Methods        

        private void RadioGroup_ValueChanged(object sender, string e)
        {
            // All flags are cleared first, so at most one position stays selected; if the key
            // matches no position, none is selected and the button is disabled.
            _speakerPositionItems?.ForEach(x => x.IsSelected = false);
            var selected = _speakerPositionItems?.FirstOrDefault(x => x.DspFilterType.ToString().Equals(e));
            if (selected != null)
            {
                selected.IsSelected = true;
            }
            FooterViewModel.Primary.IsEnabled = selected != null;
        }

        private async void Next()
        {
            // First throws when nothing is selected; the button is only enabled after
            // initialization or the change handler has found a selected item.
            var selectedItem = _speakerPositionItems?.First(x => x.IsSelected);
            var parameter = CreateTaskParameter(selectedItem);
            await SetupConductor.NextComponentAsync(parameter);
        }

        private PositionParameter CreateTaskParameter(SpeakerPositionDSPFilterItemViewModel selectedItem)
        {
            var parameter = CreatePositionParameter();
            parameter.DspFilterType = selectedItem.DspFilterType;
            return parameter;
        }

        #endregion
    }
}
