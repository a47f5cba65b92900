/*
 * Shows two action rows: one to give control of the account and one to take control of another.
 * Giving control first looks up the account's access codes. If a give-access code is still valid,
 * it opens the access-code page; otherwise it starts the give-control flow. Taking control
 * navigates directly.
 */
using System;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Support
{
    public class MenuAccessControlPageModel : ContentArchetypeViewModel
    {
        private readonly IRepository _repository;
        /// <summary>
        /// Lazy, so the navigation service is only resolved on the first tap.
        /// </summary>
        private readonly Lazy<INavigationService> _navigationService;

        private CommandActionCellViewModel _giveControl;
        private CommandActionCellViewModel _takeControl;
        private string _giveControlMetaText;
        private string _takeControlMetaText;

        public MenuAccessControlPageModel
        (
            IRepository repository,
            Lazy<INavigationService> navigationService)
        {
            PageTitle = FeatureResources.AccessControlTitle;
            _repository = repository;

            _giveControl = new CommandActionCellViewModel(FeatureResources.SupportAccountControlSelectorViewButtonGiveControl,new RelayCommand(OnGiveControl), leftImage:ImageType.Goto);
            _takeControl = new CommandActionCellViewModel(FeatureResources.SupportAccountControlSelectorViewButtonTakeControl,new RelayCommand(OnTakeControl), leftImage:ImageType.Goto);

            _giveControlMetaText = FeatureResources.SupportAccountControlSelectorViewButtonGiveControlDescription;
            _takeControlMetaText = FeatureResources.SupportAccountControlSelectorViewButtonTakeControlDescription;
            _navigationService = navigationService;
        }

        public CommandActionCellViewModel GiveControl => _giveControl;

        public CommandActionCellViewModel TakeControl => _takeControl;

        public string GiveControlMetaText => _giveControlMetaText;

        public string TakeControlMetaText => _takeControlMetaText;

        private INavigationService NavigationService => _navigationService.Value;

        private async void OnGiveControl()
        {
            var accounts = await _repository.GetAccountControlAccessCodesAsync();

            // Same selection rule as the access-code page's load: a give-access code that has not
            // yet expired, latest ValidTo first; only whether one exists matters here.
            var accountAccess = accounts.Where(x => x.Purpose == Core.Models.Accounts.AccountAccessPurpose.GiveAccess && x.ValidTo > DateTime.UtcNow).OrderByDescending(lc => lc.ValidTo)
                .FirstOrDefault();

            if (accountAccess is not null)
            {
                // The access-code page runs its own lookup again, so nothing is passed along.
                NavigationService.NavigateToAccessCode();
            }
            else
            {
                NavigationService.NavigateToGiveControl();
            }
        }

        private void OnTakeControl()
        {
            NavigationService.NavigateToTakeControl();
        }
    }
}
