/*
 * Setup summary page where the user names the new listening position and sees the speakers
 * involved. On load, it takes the product from the setup parameters and reads speaker items from
 * one of two sources chosen by setup category. It derives from those items the external speakers
 * to list and whether an internal speaker is active. The Done button is enabled only while the
 * name is non-empty. Done passes a rename parameter built from the name to the next setup
 * component.
 */
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition
{
    public class ListeningPositionRenamePageModel : ContentArchetypeViewModel
    {
        private readonly IAppManagers _appManagers;
        /// <summary>
        /// Role and number pairs produced by ListeningPositionExtensions.GetExternalSpeakerList
        /// from the received speaker items.
        /// </summary>
        private List<Tuple<SpeakerGroupRoleType, int>> _filteredList;

        private bool _internalSpeakersActive;

        private IProduct _product;

        public ListeningPositionRenamePageModel(IAppManagers appManagers)
        {
            PageTitle = FeatureResources.GeneralSummary;
            _appManagers = appManagers;

            // Every edit runs OnNameChanged, which sets whether the Done button is enabled from
            // the current text.
            NameVM = new FormFieldViewModel(new EntryInputViewModel { ValueChangedCommand = new Command(OnNameChanged), Placeholder = FeatureResources.ListeningPositionRenamePlaceholder });
            NameVM.Title = FeatureResources.ListeningPositionName;

            FooterViewModel.IsStatic = true;
            FooterViewModel.UseHeroButton(FeatureResources.GeneralDone, new Command(DoneAndContinue), false);
        }

        /// <summary>
        /// The summary page shows no back button.
        /// </summary>
        public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.None;

        public string DetailsText => FeatureResources.GeneralSeeDetails;

        public string YourSetupText => FeatureResources.GeneralYourSetup;

        public FormFieldViewModel NameVM { get; }

        public List<Tuple<SpeakerGroupRoleType, int>> FilteredList
        {
            get
            {
                return _filteredList;
            }
            private set
            {
                Set(ref _filteredList, value);
            }
        }

        public bool InternalSpeakersActive
        {
            get
            {
                return _internalSpeakersActive;
            }
            set
            {
                Set(ref _internalSpeakersActive, value);
            }
        }

        public IProduct Product
        {
            get
            {
                return _product;
            }
            set
            {
                Set(ref _product, value);
            }
        }

        protected override async Task OnDerivedLoadAsync()
        {
            ValidateName();

            Product = SetupConductor.Parameters.Product;
            // For the LisPos category, items come from the raw speaker group whose id is in the
            // parameters; otherwise they come from the room-compensation suggested role
            // assignment. If the group lookup returns null, receivedItems is null.
            var receivedItems = SetupConductor.Parameters.SetupCategory == SetupCategory.LisPos ? (await SetupConductor.Parameters.Product.SpeakerGroup.GetRawSpeakerGroupAsync(SetupConductor.Parameters.ListeningPositionSpeakerGroupId))?.Items.ToList() : (await SetupConductor.Parameters.Product.RoomCompensation.GetSuggestedRoleAssignmentAsync());
            var allExternalSpeakers = receivedItems?.GetAllExternalSpeakers();
            // With null items, the flag falls back to default, which is false.
            InternalSpeakersActive = receivedItems?.HasActiveInternalSpeaker() ?? default;
            // The product list is passed along with the external speakers; a null speaker set from
            // null items is passed through unchanged.
            FilteredList = ListeningPositionExtensions.GetExternalSpeakerList(allExternalSpeakers, _appManagers.ProductList);
        }

        private void OnNameChanged()
        {
            // For example, clearing the entry to "" disables Done, and typing "A" enables it
            // again.
            FooterViewModel.Hero.IsEnabled = ValidateInput();
        }

        private bool ValidateInput()
        {
            return !string.IsNullOrEmpty(NameVM.Value);
        }

        private void DoneAndContinue()
        {
            // The current entry text is wrapped by CreateRenameListeningPositionParameter and
            // handed to the next setup component.
            SetupConductor.NextComponentAsync(CreateRenameListeningPositionParameter(NameVM.Value));
        }

        private bool ValidateName()
        {
            return !string.IsNullOrEmpty(NameVM.Value);
        }
    }
}
