/*
 * Builds the top-level settings menu as a flat list of five navigation cells and keeps a
 * notification dot on the products cell in step with whether any product has an update. The list
 * is created in the constructor, which also forces the feature-flag manager to resolve; the
 * session and navigation services are resolved only on load or on a tap. On load the update state
 * is read from the session's update session and pushed through HasProductUpdatesAvailable into the
 * products cell kept in _productsItem.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Session.V2.Models;
using OneApp.Application.Implementation.PageModels.MenuModels.About;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Misc.Build;
using OneApp.Controls.ViewModels.Misc.Interactive;
using OneApp.Core.Helpers.String;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Build;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.FeatureFlags.FeatureFlagNames.Common;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Modes;
using OneApp.Core.Models.Products.Base;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.ViewModels.Base.SheetHeaderContent;
using OneApp.Navigation.Implementation;
using OneApp.PageModels.Menu.Settings.Privacy;
using OneApp.PageModels.Menu.Settings.Tips;
using OneApp.Protocol.Services;
using OneApp.SharedPlatforms.Permissions;
using OneApp.SharedPlatforms.WeChat.Sdk;
using OneApp.Strings;
using OneApp.Utilities.Audio;

namespace OneApp.PageModels.Menu.Settings
{
    public class MenuSettingsViewModel : ListArchetypeViewModel
    {
        /// <summary>
        /// Dependencies are Lazy so each is resolved on first use through the wrapper properties
        /// below, not when the menu is constructed.
        /// </summary>
        private readonly Lazy<INavigationService> _navigationService;
        private readonly Lazy<ISessionManager> _sessionManager;
        private readonly Lazy<IBuildTypeManager> _buildTypeManager;
        private readonly Lazy<IFeatureFlagManager> _featureFlagManager;
        /// <summary>
        /// The products cell, captured while the list is built so its dot can be updated later
        /// without searching the list.
        /// </summary>
        private CommandActionCellViewModel _productsItem;

        private bool _hasProductUpdatesAvailable;

        public MenuSettingsViewModel(
            Lazy<INavigationService> navigationService, 
            Lazy<ISessionManager> sessionManager, 
            Lazy<IFeatureFlagManager> featureFlagManager,
            Lazy<IBuildTypeManager> buildTypeManager)
        {
            _navigationService = navigationService;
            _sessionManager = sessionManager;
            _buildTypeManager = buildTypeManager;
            _featureFlagManager = featureFlagManager;

            PageTitle = FeatureResources.PageTitleSettings;
            
            CreateMenuItems();
        }

        public override bool UseBigTitle => true;

        public bool HasProductUpdatesAvailable
        {
            get => _hasProductUpdatesAvailable;
            set
            {
                // The products entry's dot follows the flag once the list is built.
                if (Set(ref _hasProductUpdatesAvailable, value) && _productsItem is not null)
                {
                    _productsItem.IsNotificationDotVisible = value;
                }
            }
        }

        private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;
        private ISessionManager SessionManager => _sessionManager.Value;
        private IBuildTypeManager BuildTypeManager => _buildTypeManager.Value;
        private INavigationService NavigationService => _navigationService.Value;

        protected override Task OnDerivedLoadAsync()
        {
            // Each run re-reads the state from the session; the setter touches the cell only when
            // the value changes, so false to true shows the dot and true to true does nothing.
            HasProductUpdatesAvailable = SessionManager.UpdateSession.HasProductsWithUpdates();
            return base.OnDerivedLoadAsync();
        }

        private void CreateMenuItems()
        {
            // The title is chosen once here; OnPermissionsClicked re-reads the same flag on each
            // tap, so the destination follows the flag's current value while the label keeps the
            // value read at construction.
            var pushOrPermissionsTitle = FeatureFlagManager.NewPermmisionsOverviewEnabled(EvaluationContext.WithoutProductContext)
                ? Unfinished.Permissions.Text("Permissions")
                : FeatureResources.PushNotificationTitle;

            // The products cell is assigned to _productsItem inside the initializer.
            // HasProductUpdatesAvailable is still false at that point in construction, so the dot
            // starts hidden until the load sets it.
            ActionList = new(new List<ActionCellBaseViewModel>
            {
                new CommandActionCellViewModel(
                    pushOrPermissionsTitle,
                    new RelayCommand(OnPermissionsClicked),
                    ImageType.RightArrow)
                    { UseAlternateStyle = true },
                (_productsItem = new CommandActionCellViewModel(
                    FeatureResources.SettingsButtonMyProducts,
                    new RelayCommand(OnProductsClicked),
                    ImageType.RightArrow,
                    isNotificationDotVisible: HasProductUpdatesAvailable)
                    { UseAlternateStyle = true }),
                new CommandActionCellViewModel(
                    FeatureResources.DranoLorTitle,
                    new RelayCommand(OnDranoLorClicked),
                    ImageType.RightArrow)
                    { UseAlternateStyle = true },

                new CommandActionCellViewModel(FeatureResources.IntegrationsTitle, 
                    new RelayCommand(OnIntegrationsClicked), 
                    ImageType.RightArrow)
                    { UseAlternateStyle = true },
    
                new CommandActionCellViewModel(FeatureResources.WallMountModeTitle,
                    new RelayCommand(OnWallMountModeClicked),
                    ImageType.RightArrow)
                    { UseAlternateStyle = true }
            });
        }

        private void OnPermissionsClicked()
        {
            // With the flag on, the permission view opens and the method returns early, so the
            // push notifications page is the fallback only when the flag is off.
            if (FeatureFlagManager.NewPermmisionsOverviewEnabled(EvaluationContext.WithoutProductContext))
            {
                NavigationService.NavigateToPermissionView(false);
                return;
            }

            NavigationService.NavigateToPushNotifications();
        }

        private void OnProductsClicked()
        {
            NavigationService.NavigateToProducts();
        }

        private void OnDranoLorClicked()
        {
            NavigationService.NavigateToDranoLor();
        }
        private void OnIntegrationsClicked()
        {
            NavigationService.NavigateToIntegrations();
        }

        private void OnWallMountModeClicked()
        {
            NavigationService.NavigateToWallMountModeSetupView();
        }

    }
}
