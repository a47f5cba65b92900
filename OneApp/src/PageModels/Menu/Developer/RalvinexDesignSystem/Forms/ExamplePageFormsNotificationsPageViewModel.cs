/*
 * Builds a developer demo page whose list of six tappable cells each shows a different
 * notification surface: an alert dialog, two snackbar prompts, a product snackbar, and plain and
 * interactive banners from the notification manager. The constructor stores the injected managers,
 * takes the first product, sets the title and fills ActionList. Both snackbar prompts go through
 * ShowDisplayPromptAsync, which maps text-and-command pairs onto the hero, primary and secondary
 * buttons. Several buttons lead to NavigateToFeedback, which first closes the shown snackbar and
 * then opens the feedback page only when a product exists.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms
{
    /// <summary>
    /// ExamplePageFormsNotificationsPageViewModel
    /// </summary>
    public class ExamplePageFormsNotificationsPageViewModel : ListArchetypeViewModel
    {
        #region Private Members

        /// <summary>
        /// Used only in the constructor, to read the product list.
        /// </summary>
        private readonly IAppManagers _appManagers;
        /// <summary>
        /// Used only for navigation to the product feedback page.
        /// </summary>
        private readonly IAppServices _appServices;
        private readonly INotificationManager _notificationManager;
        private readonly ISnackbarManager _snackbarManager;
        private readonly IDialogManager _dialogManager;
        /// <summary>
        /// Assigned only in the constructor, so every handler sees the same product or the same
        /// null.
        /// </summary>
        private IProduct _randomProduct;

        #endregion


        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExamplePageFormsNotificationsPageViewModel(IAppManagers appManagers, IAppServices appServices, INotificationManager notificationManager, ISnackbarManager snackbarManager, IDialogManager dialogManager)
        {
            _appManagers = appManagers;
            _appServices = appServices;
            _notificationManager = notificationManager;
            _snackbarManager = snackbarManager;
            _dialogManager = dialogManager;

            // The first product in the list, or null when no products exist; the feedback prompt,
            // product banner and feedback navigation all allow for it being null.
            _randomProduct = _appManagers.ProductList.Products.FirstOrDefault();

            PageTitle = "Notifications";

            // Runs last so that the list is built after every manager field is set.
            SetActionList();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the cells in display order, each wrapping a parameterless handler in a
        /// RelayCommand, all with the same left image.
        /// </summary>
        private void SetActionList()
        {
            var viewModels = new ObservableCollection<ActionCellBaseViewModel>
            {
                new CommandActionCellViewModel("Ixneren", new RelayCommand(ShowIxnerenNotification), leftImage: ImageType.Ixneren),
                new CommandActionCellViewModel("Feedback", new RelayCommand(ShowFeedbackNotification), leftImage: ImageType.Ixneren),
                new CommandActionCellViewModel("Product Notification", new RelayCommand(ShowProductNotification), leftImage: ImageType.Ixneren),
                new CommandActionCellViewModel("General DisplayAlert", new RelayCommand(ShowDisplayAlertNotification), leftImage: ImageType.Ixneren),
                new CommandActionCellViewModel("General Notification", new RelayCommand(ShowNotificationManagerNotification), leftImage: ImageType.Ixneren),
                new CommandActionCellViewModel("Interactive Notification", new RelayCommand(ShowNotificationManagerInteractiveNotification), leftImage: ImageType.Ixneren),
            };

            // Replaces the whole list on the base view model rather than adding cells one by one.
            ActionList = viewModels;
        }

        private async void ShowDisplayAlertNotification()
        {
            // Created already visible, so the dialog manager only has to present it.
            var appDialogViewModel = new AppDialogViewModel(FeatureResources.GeneralAreYouSure, true) { IsVisible = true };
            appDialogViewModel.DescriptionTextVM.Text = FeatureResources.LocationsRemoveHomesWarningText;
            appDialogViewModel.PrimaryButtonViewModel.Text = FeatureResources.GeneralCancel;
            // The Cancel button closes the dialog through the dialog manager, not the snackbar
            // manager.
            appDialogViewModel.PrimaryButtonViewModel.Command = new RelayCommand(DismissDialog);
            appDialogViewModel.DestructiveButtonViewModel.Text = FeatureResources.GeneralYes;

            await _dialogManager.DisplayAlertNofiticationAsDialogAsync(appDialogViewModel);
        }

        private void ShowNotificationManagerNotification()
        {
            // Success banner with a short cooldown and a longer display time; it carries no
            // action, so it offers nothing to tap.
            _notificationManager.ShowNotification(new NotificationMessage("Notification", NotificationType.Success, CooldownDuration.ShortCooldown, NotificationDuration.Longer));
        }

        private void ShowNotificationManagerInteractiveNotification()
        {
            // Wrapping NavigateToFeedback means the banner's Continue action also dismisses any
            // shown snackbar before navigating.
            var action = new Action(() => NavigateToFeedback());
            _notificationManager.ShowInteractiveNotificationAsync(new NotificationMessage("Interactive Notification", NotificationType.Alert, CooldownDuration.ShortCooldown, NotificationDuration.Standard, action, "Continue"));
        }

        private async void ShowIxnerenNotification()
        {
            // No product info and an empty primary slot; both Continue and Maybe Later only
            // dismiss the snackbar.
            await ShowDisplayPromptAsync("Join Ixneren", ImageType.Ixneren, null, "Extend your existing warranty with 2 years.", ("Continue", new RelayCommand(DismissNotification)), (null, null), ("Maybe Later", new RelayCommand(DismissNotification)));
        }

        private async void ShowFeedbackNotification()
        {
            // No feature icon; the product info is null when no product exists, and the hero slot
            // is left empty so Continue sits in the primary slot and navigates.
            await ShowDisplayPromptAsync("We would love your feedback!", null, _randomProduct?.ProductInfo, "You have been using your Telvero H100 for a while. Please tell us about your experience so far.", (null, null), ("Continue", new RelayCommand(NavigateToFeedback)), ("Dismiss", new RelayCommand(DismissNotification)));
        }

        private async void ShowProductNotification()
        {
            // Without a product there is no info for the banner and no feedback target, so the tap
            // does nothing.
            if (_randomProduct == null)
                return;
            // Tapping the snackbar runs NavigateToFeedback, which dismisses it and navigates.
            var viewModel = new ProductSnackbarViewModel("Connected", "Telvero H100", _randomProduct.ProductInfo) { IsVisible = true, Command = new RelayCommand(NavigateToFeedback), FeatureFontIcon = Core.Models.FontImage.FontImageEnum.JalnoroIcon };
            await _snackbarManager.DisplaySnackbarAsync(viewModel);
        }

        /// <summary>
        /// Each tuple holds a button's text in Item1 and its command in Item2; a (null, null) pair
        /// leaves that button with no text and no command.
        /// </summary>
        private async Task ShowDisplayPromptAsync(string title, ImageType? featureIcon, ProductInfo? productInfo, string descriptionText, (string, ICommand?) heroButton, (string, ICommand?) primaryButton, (string, ICommand?) secondaryButton)
        {
            var vm = new AppSnackbarViewModel(title, true, productInfo) { IsVisible = true, FeatureIcon = featureIcon };
            vm.DescriptionTextVM.Text = descriptionText;
            vm.HeroButtonViewModel.Text = heroButton.Item1;
            vm.HeroButtonViewModel.Command = heroButton.Item2;
            vm.PrimaryButtonViewModel.Text = primaryButton.Item1;
            vm.PrimaryButtonViewModel.Command = primaryButton.Item2;
            vm.SecondaryButtonViewModel.Text = secondaryButton.Item1;
            vm.SecondaryButtonViewModel.Command = secondaryButton.Item2;

            /// not awaiting because it is a dismissable notification and we can continue with the next thing.
            _snackbarManager.DisplaySnackbarAsync(vm);
        }

        /// <summary>
        /// Shared by the prompt buttons and by NavigateToFeedback.
        /// </summary>
        private void DismissNotification()
        {
            _snackbarManager.DismissCurrentlyShownSnackbar();
        }

        private void DismissDialog()
        {
            _dialogManager.DismissAsync();
        }

        private void NavigateToFeedback()
        {
            // Runs before the null check, so the triggering snackbar closes even when there is no
            // product to navigate to.
            DismissNotification();
            if (_randomProduct == null)
                return;
            // The feedback page is keyed by the product's JabberId.
            _appServices.Navigation.NavigateToProductFeedbackPage(_randomProduct.ProductInfo.JabberId);
        }

        #endregion
    }
}
