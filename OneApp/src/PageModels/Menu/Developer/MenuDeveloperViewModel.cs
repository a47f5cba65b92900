/*
 * Builds the developer menu as a grouped list of command cells and routes each tap to a navigation
 * call, a sheet or a test notification. The main cell list is created once in the constructor and
 * held in GroupedList as two groups. The Misc sheet, by contrast, builds a fresh three-entry list
 * every time it is opened. Navigation goes through the Developer section of the navigation
 * service, except for the upload-file target, which sits on the navigation service itself.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Common;
using OneApp.Controls.Implementation.Sheets.Silverlight.Containers;
using OneApp.Controls.Interfaces;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.DependsOnNotifications;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Products.Base;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Protocol.Fakes;
using OneApp.Protocol.Services;
using OneApp.Application.Interfaces.Services;
using OneApp.Strings;
using OneApp.Core.Models.ABToggles;
using OneApp.PageModels.Feature.DFU;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Extensions;
using OneApp.Core.Models.Interactions;
using OneApp.PlayExtensions.MultiRoomGroup;
using OneApp.Sources.UserGuide;
using OneApp.Mozart.Proto;

namespace OneApp.PageModels.Menu.Developer
{
    public class MenuDeveloperViewModel : ListArchetypeViewModel
    {
        private readonly IAppManagers _appManagers;
        private readonly IAppServices _appServices;
        private readonly ISheetManager _sheetManager;

        public MenuDeveloperViewModel(IAppManagers appManagers, IAppServices appServices, ISheetManager sheetManager)
        {
            _appManagers = appManagers;
            _appServices = appServices;
            _sheetManager = sheetManager;

            PageTitle = FeatureResources.MenuDeveloperTitle;
            // Set to Grouped to match the GroupedList that CreateMenuItems assigns, rather than a
            // flat action list.
            ListArchetypeType = ListArchetypeTypesEnum.Grouped;
            CreateMenuItems();
        }

        private void CreateMenuItems()
        {
            // Group order below is display order: the design system group comes first, then the
            // Other group with its four entries.
            var designSystemActionList = new List<ActionCellBaseViewModel>
            {
                new CommandActionCellViewModel("B&O Design system",
                    new RelayCommand(NavigateToRalvinexDesignSystem))
            };

            // The Misc entry wraps the async sheet method in a lambda, so the sheet is built and
            // shown anew on each tap.
            var menuActionList = new List<ActionCellBaseViewModel>
            {
                new CommandActionCellViewModel("A/B Toggles",
                    new RelayCommand(NavigateToABToggles)),
                new CommandActionCellViewModel("Misc",
                    new RelayCommand(async () => await ShowMiscSheetAsync())),
                new CommandActionCellViewModel("Local notification in 5 seconds",
                    new RelayCommand(CreateLocalNotification)),
                new CommandActionCellViewModel("UWB Diagnostics",
                        new RelayCommand(NavigateToUwbDiagnostics)),
            };
            
            GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>
            {
                new GroupObservableCollection<ActionCellBaseViewModel>("Design system", designSystemActionList),
                new GroupObservableCollection<ActionCellBaseViewModel>("Other", menuActionList)
            };
        }

        private void NavigateToRalvinexDesignSystem()
        {
            _appServices.Navigation.Developer.NavigateToRalvinexDesignSystem();
        }

        /// <summary>
        /// Reached only through the Misc sheet, not from the main grouped list.
        /// </summary>
        private void NavigateToBleOverview()
        {
            _appServices.Navigation.Developer.NavigateToBleDiscoveryPage();
        }
        
        private void NavigateToABToggles()
        {
            _appServices.Navigation.Developer.NavigateToABToggles();
        }
        
        /// <summary>
        /// Like NavigateToBleOverview, reached only from the Misc sheet; it calls the navigation
        /// service directly rather than its Developer section.
        /// </summary>
        private void NavigateToUploadFile()
        {
            _appServices.Navigation.NavigateToUploadFileView();
        }

        private void CreateLocalNotification()
        {
            // The notify time is fixed at tap time from local DateTime.Now, so a tap at 12:00:00
            // targets 12:00:05.
            new LocalNotificationBuilder()
                .SetTitle("Test")
                .SetMessage("Test")
                .SetImageType(ImageType.Indicators)
                .SetNotifyTime(DateTime.Now.AddSeconds(5))
                .Build();
        }

        private async Task ShowMiscSheetAsync()
        {
            // Built anew on each call, so cells never carry state over from an earlier opening.
            // External Apps binds the navigation method directly as the command's action, while
            // the other two go through private wrappers.
            List<ActionCellBaseViewModel> actionList = [
                new CommandActionCellViewModel("External Apps",
                    new RelayCommand(_appServices.Navigation.Developer.NavigateToExternalApps)),
                new CommandActionCellViewModel("Ble Discovery",
                    new RelayCommand(NavigateToBleOverview)),
                new CommandActionCellViewModel("Upload file",
                    new RelayCommand(NavigateToUploadFile))
            ];

            var sheet = new ListSheetModel("Misc items", listOfCellViewModels: actionList);
            // Awaited so this task completes only when the sheet manager's display task does.
            await _sheetManager.DisplayListSheetAsync(sheet);
        }
        
        private void NavigateToUwbDiagnostics()
        {
            _appServices.Navigation.Developer.NavigateToUwbDiagnosticsPage();
        }
    }
}
