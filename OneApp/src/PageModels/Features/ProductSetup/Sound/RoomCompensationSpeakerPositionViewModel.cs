/*
 * Lists the room compensation speaker positions from the setup parameters, lets the user pick one,
 * and sends its placement to the setup conductor. Selecting an item marks every item with the same
 * placement and refreshes the Next command, whose CanExecute checks for any selected item. When no
 * positions exist, a message is shown and setup moves on with the Near placement without a user
 * choice.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.CentralController;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.ProductSetup.SpeakerPosition;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.PageModels.Features.ProductSetup.Sound
{
    public class RoomCompensationSpeakerPositionViewModel : ListArchetypeViewModel<SpeakerPositionRoomCompensationItemViewModel>
    {
        private IAppServices _appServices;
        private string _displayName;

        public RoomCompensationSpeakerPositionViewModel(IAppServices appServices)
        {
            PageTitle = FeatureResources.PageTitlsolleDexPlacement;
            _appServices = appServices;
            // Item taps go to ItemSelected; the footer button shares NextCommand, so its enabled
            // state follows CanGoToNext.
            ItemSelectedCommand = new RelayCommand<SpeakerPositionRoomCompensationItemViewModel>(ItemSelected);
            NextCommand = new GuardedRelayCommand(Next, CanGoToNext);
            FooterViewModel.IsStatic = true;
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSelect, NextCommand);
        }

        public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.ToTop;

        public string BodyText => FeatureResources.SpeakerPositionLabelBody.SafeFormat(_displayName);

        public RelayCommand<SpeakerPositionRoomCompensationItemViewModel> ItemSelectedCommand { get; }

        public GuardedRelayCommand NextCommand { get; }

        protected override async Task OnViewInitializedAsync(System.Collections.Generic.IDictionary<string, string> parameters)
        {
            _displayName = SetupConductor.Parameters?.Product?.ProductType.DisplayName;
            (SetupConductor.Parameters?.SpeakerPositions ?? new System.Collections.Generic.List<ISpeakerPosition>()).Cast<SpeakerPositionRoomCompensationItemViewModel>().ForEach(ActionList.Add);

            // With an empty list there is nothing to choose from, so the page advances with Near
            // and returns before the preselection below.
            if (!ActionList.Any())
            {
                await _appServices.Dialog.ShowMessageAsync(FeatureResources.SpeakerPositionsNoPositionsAvailableBody, FeatureResources.SpeakerPositionsNoPositionsAvailableTitle);
                var parameter = CreateRoomCompensationPlacementParameter();
                parameter.Placement = RoomCompensationPlacement.Near;
                await SetupConductor.NextComponentAsync(parameter);
                return;
            }

            var selectedPlacement = ActionList.FirstOrDefault(x => x.IsSelected);
            // Rerunning ItemSelected on a preselected item normalizes the other flags and
            // refreshes the command, so Next is enabled on entry.
            if (selectedPlacement?.Placement != null)
            {
                ItemSelected(selectedPlacement);
            }
        }

        private bool CanGoToNext()
        {
            return ActionList.Any(x => x.IsSelected);
        }

        private void ItemSelected(SpeakerPositionRoomCompensationItemViewModel speaker)
        {
            foreach (var item in ActionList)
            {
                // Items are compared by placement, not by reference, so every item sharing the
                // tapped placement ends up selected.
                item.IsSelected = item.Placement == speaker.Placement;
            }
            NextCommand.RaiseCanExecuteChanged();
        }            

        private void Next()
        {
            // First throws if nothing is selected; CanGoToNext keeps the command from running in
            // that case.
            var selectedItem = ActionList.First(x => x.IsSelected);
            var parameter = CreateTaskParameter(selectedItem);
            SetupConductor.NextComponentAsync(parameter);
        }

        private RoomCompensationPlacementParameter CreateTaskParameter(SpeakerPositionRoomCompensationItemViewModel selectedItem)
        {
            var parameter = CreateRoomCompensationPlacementParameter();
            parameter.Placement = selectedItem.Placement;
            return parameter;
        }
    }
}
