/*
 * Builds the main menu page: a title, a notification-center button on the right of the navigation
 * bar, a list of menu rows and an add-product hero button in the footer. The rows are built once,
 * in the constructor, and depend on whether the user is an impersonator, on the build type and on
 * feature flags, so that choice holds for the life of the model. Each load refreshes the
 * notification icon from the personalized feed, the settings row's dot from the update session and
 * the account row's name. The account and settings rows are kept in fields so the two dot-flag
 * properties can push changes straight onto them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using NLog;
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.ActionCell.Base;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Menu
{
    public class MenuModel : FixedArchetypeModel
    {
        private readonly IAppServices _appServices;
        private readonly IAccountManager _accountManager;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IRepository _repository;
        private readonly ISessionManager _sessionManager;
        private readonly IFeatureFlagManager _featureFlagManager;

        /// <summary>
        /// Stays null for impersonators, since CreateMenuItems builds no account row for them;
        /// every use of this field is guarded for that case.
        /// </summary>
        private CommandActionCellViewModel _accountItem;
        /// <summary>
        /// Set by CreateMenuItems; HasProductUpdatesAvailable copies its value onto this row's
        /// notification dot.
        /// </summary>
        private CommandActionCellViewModel _settingsItem;
        private List<CommandActionCellViewModel> _menuItems = [];
        private bool _hasAccountAction;
        private bool _hasProductUpdatesAvailable;
        private NavigationItem _notificationCenterItem;

        public MenuModel
        (
            IAppServices appServices,
            IAccountManager accountManager,
            IAuthenticationManager authenticationManager,
            IRepository repository,
            ISessionManager sessionManager,
            IFeatureFlagManager featureFlagManager
        )
        {
            _appServices = appServices;
            // Only the account and session managers are null-checked here; the other dependencies
            // are stored as given.
            _accountManager = accountManager.ThrowIfParameterIsNull(nameof(accountManager));
            _sessionManager = sessionManager.ThrowIfParameterIsNull(nameof(sessionManager));
            _authenticationManager = authenticationManager;
            _repository = repository;
            _featureFlagManager = featureFlagManager;

            PageTitle = FeatureResources.Menu;

            // Kept in a field so SetNotificationCenterItemStatus can swap its image after the feed
            // has been fetched.
            _notificationCenterItem = new NavigationItem(ImageType.NotificationIconFill, NotificationCenterCommand);
            RightNavigationItems = [_notificationCenterItem];

            // Must run after the managers above are assigned, because it reads the authentication
            // manager and the feature flag manager to decide which rows exist.
            CreateMenuItems();

            FooterViewModel.UseHeroButton(FeatureResources.ProductsAddProduct, new Command(OnAddProductClicked));
        }

        public override bool UseBigTitle => true;

        public List<CommandActionCellViewModel> MenuItems
        {
            get => _menuItems;
            set => Set(ref _menuItems, value);
        }

        public bool HasAccountAction
        {
            get => _hasAccountAction;
            private set
            {
                // The dot is only pushed to the row when Set reports a change, so repeating the
                // same value does not touch the cell.
                if (Set(ref _hasAccountAction, value))
                {
                    // The account row is absent for impersonators, so there is nothing to mark in
                    // that case.
                    if (_accountItem is not null)
                    {
                        _accountItem.IsNotificationDotVisible = value;
                    }
                }
            }
        }

        public bool HasProductUpdatesAvailable
        {
            get => _hasProductUpdatesAvailable;
            set
            {
                if (Set(ref _hasProductUpdatesAvailable, value))
                {
                    // Guards the window before CreateMenuItems has created the row.
                    if (_settingsItem is not null)
                    {
                        _settingsItem.IsNotificationDotVisible = value;
                    }
                }
            }
        }

        public Command NotificationCenterCommand => new Command(NavigateToNotificationCenter);

        private bool IsImpersonator => _authenticationManager.IsImpersonator;

        protected override Task OnDerivedLoadAsync()
        {
            // Not awaited, so loading continues while the feed is fetched and the icon changes
            // later, whenever the repository call returns.
            SetNotificationStateAsync();
            HasProductUpdatesAvailable = _sessionManager.UpdateSession.HasProductsWithUpdates();

            if (_accountItem is not null)
            {
                // If the account or its contact info is null, the null-conditional chain makes the
                // whole value null and the row shows no name; otherwise the first and last names
                // are merged into one string.
                _accountItem.InfoValue = _accountManager.GetAccount()?.ContactInfo?.FirstName.MergeFirstNameAndLastName(_accountManager.GetAccount()?.ContactInfo?.LastName);
            }

            return base.OnDerivedLoadAsync();
        }

        private async void SetNotificationStateAsync()
        {
            var personalizedFeed = await _repository.GetPersonalizedFeedAsync(true);
            // A null feed and an empty feed both count as having no notifications and give the
            // plain icon.
            var anyNotifications = personalizedFeed != null && personalizedFeed.Any();
            SetNotificationCenterItemStatus(anyNotifications);
        }

        private void SetNotificationCenterItemStatus(bool anyNotifications)
        {
            // Only the icon changes; the command bound to the item stays the same.
            _notificationCenterItem.Image = anyNotifications ? ImageType.NotificationIconFillNotification : ImageType.NotificationIconFill;
        }

        private void CreateMenuItems()
        {
            var menuItems = new List<CommandActionCellViewModel>();

            // Impersonators get neither the account row nor the About row (see below); Homes,
            // Settings and Support are always present, in that order.
            if (!IsImpersonator)
            {
                _accountItem = new CommandActionCellViewModel(FeatureResources.SettingsButtonManage, new RelayCommand(OnAccountClicked), null, ImageType.AccountCircle, null, null, false, FontImageEnum.MenuIcon, null, null, true);
                menuItems.Add(_accountItem);
            }

            // Homes is the only row built with a forward-navigation glyph.
            menuItems.Add(new CommandActionCellViewModel(FeatureResources.Homes, new RelayCommand(OnHomesClicked), null, ImageType.HomeFill, null, null, false, FontImageEnum.MenuIcon, FontImageEnum.NavigationForward, null, true));

            // The dot starts from HasProductUpdatesAvailable, which is still false during
            // construction; OnDerivedLoadAsync later sets the real value through the property.
            _settingsItem = new CommandActionCellViewModel(FeatureResources.SettingsTitle, new RelayCommand(OnSettingsClicked), null, ImageType.SettingsFill, null, null, HasProductUpdatesAvailable, FontImageEnum.MenuIcon, null, null, true);
            menuItems.Add(_settingsItem);

            menuItems.Add(new CommandActionCellViewModel(FeatureResources.SettingsButtonSupport, new RelayCommand(OnSupportClicked), null, ImageType.QuestionmarkCircleFill, null, null, false, FontImageEnum.MenuIcon, null, null, true));

            if (!IsImpersonator)
            {
                menuItems.Add(new CommandActionCellViewModel(FeatureResources.AboutLabelHeader, new RelayCommand(OnAboutClicked), null, ImageType.InfoCircleFill, null, null, false, FontImageEnum.MenuIcon, null, null, true));
            }

            // Only show the developer menu option for internal or debug builds
            // Or if developer is enabled by feature flag
            if (StaticBuildTypeManager.IsInternalOrDebug || _featureFlagManager.IAmDeveloperEnabled())
            {
                menuItems.Add(new CommandActionCellViewModel(FeatureResources.MenuDeveloperTitle, new RelayCommand(OnDeveloperClicked), null, ImageType.Developer, null, null, false, FontImageEnum.MenuIcon, null, null, true));
            }

            // Unlike the developer row, this row needs both conditions: an internal or debug build
            // and the jukebox flag.
            if (StaticBuildTypeManager.IsInternalOrDebug && _featureFlagManager.JukeboxEnabled())
            {
                menuItems.Add(new CommandActionCellViewModel(FeatureResources.MenuJukeboxTitle, new RelayCommand(OnJukeboxClicked), null, ImageType.Speaker, null, null, false, FontImageEnum.MenuIcon, null, null, true));
            }

            // The whole list is assigned through the property at once, so bindings get a single
            // change notification.
            MenuItems = menuItems;
        }

        private void NavigateToNotificationCenter()
        {
            _appServices.Navigation.NavigateToNotificationCenter();
        }

        private void OnAccountClicked()
        {
            _appServices.Navigation.NavigateToMenuAccount();
        }

        private void OnSupportClicked()
        {
            _appServices.Navigation.NavigateToMenuSupport("");
        }

        private void OnHomesClicked()
        {
            _appServices.Navigation.NavigateToHomesPage();
        }

        private void OnSettingsClicked()
        {
            _appServices.Navigation.NavigateToMenuSettings();
        }

        private void OnAboutClicked()
        {
            _appServices.Navigation.NavigateToMenuAbout();
        }

        private void OnDeveloperClicked()
        {
            _appServices.Navigation.Developer.NavigateToMenuDeveloper();
        }

        private void OnJukeboxClicked()
        {
            // Only writes a log entry; no navigation happens.
            _logger.Info("Should navigate to _appServices.Navigation.NavigateToAllJukeboxes()");
        }

        private void OnAddProductClicked()
        {
            _appServices.Navigation.NavigateToProductSetupSelector();
        }
    }
}
