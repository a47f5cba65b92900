/*
 * Shows the active maintenance notice fetched from the repository: its title, description and
 * last-updated time, plus a Read more footer button when the notice carries a link. If no active
 * notice exists, the page tells the user the issue is resolved and navigates back.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using OneApp.Layouts.Archetypes;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Cloud;
using OneApp.Core.Common;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using static OneApp.Core.Models.Messaging.NotificationType;
using static OneApp.Core.Models.PageLoadingState;
using static OneApp.Strings.FeatureResources;

#pragma warning disable CS8604

namespace OneApp.PageModels.Notifications
{
    public class MaintenancePageModel : FixedArchetypeModel
    {
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<IAppServices> _appServices;
        private readonly Lazy<IBrowserService> _browserService;
        private MaintainanceNotification? _maintenanceMessage;
        private string _body = string.Empty;
        private string _dateString = string.Empty;

        public MaintenancePageModel(Lazy<IRepository> repository, Lazy<IAppServices> appServices, Lazy<IBrowserService> browserService)
        {
            _repository = repository;
            _appServices = appServices;
            _browserService = browserService;
        }

        public string Body
        {
            get => _body;
            set => Set(ref _body, value);
        }

        public string DateString
        {
            get => _dateString;
            set => Set(ref _dateString, value);
        }

        private IRepository Repository => _repository.Value;

        private IBrowserService BrowserService => _browserService.Value;

        private INotificationManager NotificationManager => _appServices.Value.Notification;

        private INavigationService NavigationService => _appServices.Value.Navigation;

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The loading scope is disposed when the method returns, ending the loading state on
            // both the found and not-found paths.
            using var loader = PageLoader.CreateLoadingScope();

            _maintenanceMessage = await Repository.GetMaintenanceNotificationAsync(onlyActive: true);

            if(_maintenanceMessage is not null)
            {
                PageTitle = _maintenanceMessage?.Title;
                Body = _maintenanceMessage?.Description;
                // Formats as 24-hour time, then day, full month name and four-digit year, using
                // the current culture for the month name.
                DateString = _maintenanceMessage?.Updated.ToString("HH:mm dd MMMM yyyy");

                if(!string.IsNullOrEmpty(_maintenanceMessage?.ReadMoreUrl))
                {
                    // The footer and its button are only set up when a link exists, so notices
                    // without one show no footer action.
                    FooterViewModel.IsStatic = true;
                    FooterViewModel.UsePrimaryButton("Read more", new RelayCommand(ReadMore));
                }
            }
            else
            {
                NotificationManager.ShowNotification(new NotificationMessage(NotificationCenterPage.IssueHasBeenResolved, ConfirmationNotification));
                NavigationService.GoBack();
            }
        }

        private async void ReadMore()
        {
            // The link is checked again here because the button's command runs independently of
            // initialization.
            if (_maintenanceMessage?.ReadMoreUrl is not null)
                await BrowserService.OpenUrlInBrowserAsync(_maintenanceMessage.ReadMoreUrl);
        }
    }
#pragma warning restore CS8604
}
