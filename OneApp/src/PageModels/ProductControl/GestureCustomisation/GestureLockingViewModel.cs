/*
 * Shows one switch per lockable gesture control of a portable product, and locks or unlocks that
 * control on the device when its switch is toggled. Initializing the view with a jabber id
 * resolves the product, fetches its gesture list into switch cells, and hooks each cell's change
 * event; finalizing the page removes those hooks. A failed lock write raises a failure
 * notification, and the footer's secondary button opens the product guide.
 */
using System.Collections.ObjectModel;
using System.Resources;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls;
using OneApp.Controls.ViewModels.Actions;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Support;
using OneApp.Interfaces.ProductControl;
using OneApp.IoC;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Commands;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;

namespace OneApp.PageModels.ProductControl.GestureCustomisation
{
    [ViewModelRegistration()]
    public class GestureLockingViewModel : ListArchetypeViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("GestureLockingViewModel");
        public const string JabberIdKey = "JabberIdKey";
        private readonly IAppManagers _appManagers;
        private readonly IAppServices _appServices;
        /// <summary>
        /// Null until OnViewInitializedAsync runs, and also when the resolved product is not an
        /// IPortableProduct; every use checks for null.
        /// </summary>
        private IPortableProduct _portableProduct;

        public GestureLockingViewModel(IAppManagers appManagers, IAppServices appServices)
        {
            PageTitle = Strings.FeatureResources.GeneralGestureControls;

            _appManagers = appManagers;
            _appServices = appServices;

            FooterViewModel.UseContainer = true;
            FooterViewModel.IsStatic = true;

            FooterViewModel.UseSecondaryButton(Strings.FeatureResources.PageTitlsolleDexGuide, new GuardedRelayCommand(GoToProductGuide));
        }

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // Unlike TryGetValue, the indexer throws KeyNotFoundException if the parameter is
            // missing.
            string jabberId = parameters[JabberIdKey];
            _portableProduct = _appManagers.ProductList.ResolveByJabberId(jabberId) as IPortableProduct;

            // Must complete before the subscription below, so the handlers attach to the newly
            // created cells.
            await GetGroupOfGesturesAsync();

            // Cast throws InvalidCastException if any item in ActionList is not a
            // GestureSwitchActionViewModel.
            ActionList.Cast<GestureSwitchActionViewModel>().ForEach(
                x => x.ValueChanged += OnLockingSwitchChanged);
        }

        protected override Task OnPageFinalizedAsync()
        {
            // Unhooks the cells currently in ActionList, which are the ones subscribed at init as
            // long as the list was not replaced in between.
            ActionList.Cast<GestureSwitchActionViewModel>().ForEach(
                x => x.ValueChanged -= OnLockingSwitchChanged);

            return base.OnPageFinalizedAsync();
        }

        private async Task GetGroupOfGesturesAsync()
        {
            if (_portableProduct != null)
            {
                using (PageLoader.CreateLoadingScope())
                {
                    #nullable disable
                    var listOfActions = (await _portableProduct.GesturesLock.CreateListOfGesturesAsync())
                        .Select(x => new GestureSwitchActionViewModel(x)).ToList();
                    #nullable restore

                    // Replaces the collection instance. Without a product, ActionList is left as
                    // it was.
                    ActionList = new ObservableCollection<ActionCellBaseViewModel>(
                        listOfActions);
                }
            }
        }

        private async void OnLockingSwitchChanged(object sender, bool e)
        {
            if (_portableProduct == null)
                return;

            // Only switch cells carry a ControlOption, so events from any other sender are
            // ignored.
            if (sender is not GestureSwitchActionViewModel actionViewModel)
                return;

            // The switch is on when the group is locked, so an off switch unlocks it.
            bool result = await _portableProduct.GesturesLock.SetLockStatusForControlAsync(
                actionViewModel.ControlOption, !actionViewModel.Value);

            // On failure the switch keeps the user's new value; only a warning log and a
            // notification follow.
            if (!result)
            {
                _logger.Warn($"Failed setting lock, control={actionViewModel.ControlOption}, isUnlocking={!actionViewModel.Value}");
                var msg =
                    new NotificationMessage(
                        Strings.FeatureResources
                            .GeneralSomethingWentWrong,
                        NotificationType.Failure);
                _appManagers.NotificationManager.ShowNotification(msg);
            }
        }

        private void GoToProductGuide()
        {
            if (_portableProduct != null)
            {
                // Passes the product's jabber id with the ChangeDevice primary action. Without a
                // product the button does nothing.
                _appServices.Navigation.NavigateToProductGuide(_portableProduct.ProductInfo.JabberId,
                    ProductGuidePrimaryActionType
                        .ChangeDevice);
            }
        }
    }
}
