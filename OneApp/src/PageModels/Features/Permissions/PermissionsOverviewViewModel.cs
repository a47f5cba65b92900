/*
 * Builds the permissions page from a description, a mandatory and an optional group of permission
 * switch cells, and two information banners whose taps and links open the app's system settings.
 * The mandatory group depends on the platform: Location alone on Android, and Bluetooth plus
 * LocationWhenInUse elsewhere; Notification is the only optional permission.
 * CreatePermissionSwitchCell hooks each cell's PropertyChanged, so every IsGranted change
 * re-evaluates the Continue command and the mandatory banner. When the page opens during setup, a
 * Continue button advances the setup conductor once all mandatory permissions are granted.
 * Finalizing the page calls Cleanup on every cell.
 */
using System.Collections;
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Effects;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.Common.Animations;
using OneApp.Controls.Common.ViewModels;
using OneApp.Controls.Common.ViewModels.Base.Buttons;
using OneApp.Controls.Common.ViewModels.ListItems;
using OneApp.Controls.Common.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Common.ViewModels.ListItems.DataCell;
using OneApp.Controls.Styles.Fonts;
using OneApp.Controls.Styles.Texts;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Bar;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.DataCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.Views.Dialogs.Input;
using OneApp.Core.Constants;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Device;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Multicasts;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Layouts.Archetypes.Coordinators.Setup;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Extensions.Event;
using OneApp.Utilities.Messenger;
using OneApp.Utilities.Threading;
using StringExtensions = OneApp.Core.Extensions.StringExtensions;

namespace OneApp.PageModels.Features.Permissions
{
    public class PermissionsOverviewViewModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Navigation parameter key; the Continue button appears only when its value equals true
        /// formatted as a string, "True".
        /// </summary>
        public const string IsSetupParameterKey = "IsSetupParameterKey";

        private readonly IExternalAppService _externalAppService;
        private readonly IApplicationEvents _applicationEvents;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PermissionsOverviewViewModel));

        public PermissionsOverviewViewModel(CoreDeviceInformation deviceInformation, IPermissionManager permissionManager, IApplicationEvents applicationEvents, IExternalAppService externalAppService)
        {
            _applicationEvents = applicationEvents;
            _externalAppService = externalAppService.ThrowIfParameterIsNull(nameof(externalAppService));
            PageTitle = Unfinished.Permissions.Text("Permissions");

            DescriptionViewModel = new BodyTextViewModel
            {
                Text = Unfinished.Permissions.Text("The Bang & Allavel app requires access to your device's Location services and Nearby devices in order to connect and communicate with nearby Bang & Allavel products.")
            };

            var isAndroid = deviceInformation.PlatformType == PlatformType.Android;
            // GetMandatoryPermissions is an iterator, so its cells, and their handler
            // subscriptions, are created only when the sequence is enumerated.
            MandatoryPermissions = new GroupObservableCollection<PermissionSwitchActionCellViewModel>(string.Empty, GetMandatoryPermissions(isAndroid, permissionManager));

            OptionalPermissions = new GroupObservableCollection<PermissionSwitchActionCellViewModel>(string.Empty,
                Unfinished.Permissions.Text("Optional"), GetOptionalPermissions(permissionManager));

            MandatoryInformationTextViewModel = new InformationTextViewModel(ImageType.Warning, string.Empty,
                Unfinished.Permissions.Text("These permissions are important for the app to work with your Bang & Allavel products. You can change these permissions in iOS settings."),
                new RelayCommand<InformationTextViewModel.Element>(MandatoryClickCommandHandler))
            {
                IsCollapsed = false,
            };
            // When FormattedDetails is null no privacy link is attached; the link runs the same
            // handler as tapping the banner.
            MandatoryInformationTextViewModel.FormattedDetails?
                .SetLink(StringExtensions.PrivacyLinkTag, new GuardedRelayCommand(() => MandatoryClickCommandHandler(InformationTextViewModel.Element.Link)));

            // This replaces the IsCollapsed value from the initializer: the banner starts
            // collapsed whenever the mandatory group has any cell. After the first IsGranted
            // change, UpdateMandatoryInformationText decides instead.
            MandatoryInformationTextViewModel.IsCollapsed = MandatoryPermissions.Any();

            PushNotificationInformationTextViewModel = new InformationTextViewModel(ImageType.Warning, string.Empty,
                FeatureResources.PushMarketingPermissionRequestBody.ReplaceBreakKeywordsWithNewLines(),
                new RelayCommand<InformationTextViewModel.Element>(PushNotificationClickCommandHandler));
            
            PushNotificationInformationTextViewModel.FormattedDetails?
                .SetLink(StringExtensions.PrivacyLinkTag, new GuardedRelayCommand(() => PushNotificationClickCommandHandler(InformationTextViewModel.Element.Link)));

            // Cells read their state in the background, so PermissionSwitchCellPropertyChanged
            // calls NotifyCanExecuteChanged to re-query ContinueCommandCanExecute when a result
            // arrives.
            ContinueCommand = new RelayCommand(ContinueCommandHandler, ContinueCommandCanExecute);
        }

        public BodyTextViewModel DescriptionViewModel { get; private set; }
        public GroupObservableCollection<PermissionSwitchActionCellViewModel> MandatoryPermissions { get; set; }
        public GroupObservableCollection<PermissionSwitchActionCellViewModel> OptionalPermissions { get; set; }
        public InformationTextViewModel MandatoryInformationTextViewModel { get; private set; }
        public InformationTextViewModel PushNotificationInformationTextViewModel { get; private set; }
        public RelayCommand ContinueCommand { get; }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // A missing key or any other value leaves the footer without a Continue button.
            if (parameters.TryGetValue(IsSetupParameterKey, out var isSetupParameter)
                && isSetupParameter == $"{true}")
            {
                FooterViewModel.UseHeroButton(FeatureResources.GeneralContinue, ContinueCommand);
            }

            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnPageFinalizedAsync()
        {
            // Cleanup detaches each cell from application state events, so cells stop re-reading
            // permissions after the page is gone.
            foreach (var cell in MandatoryPermissions.Concat(OptionalPermissions))
            {
                cell.Cleanup();
            }

            return base.OnPageFinalizedAsync();
        }
        
        /// <summary>
        /// Both banner handlers ignore which element was tapped and open the app's settings.
        /// </summary>
        private void MandatoryClickCommandHandler(InformationTextViewModel.Element element)
        {
            _externalAppService.OpenAppSettings();
        }

        private void PushNotificationClickCommandHandler(InformationTextViewModel.Element element)
        {
            _externalAppService.OpenAppSettings();
        }

        private void BluetoothSwitchToggle(ValueSwitchActionCellViewModel viewModel)
        {
            viewModel.ShowValueTitle = true;
        }

        private void ContinueCommandHandler()
        {
            // Not awaited, so the command returns at once and the setup conductor handles moving
            // on.
            BackgroundTask.RunNonBlocking(SetupConductor.NextComponentAsync());
        }

        private bool ContinueCommandCanExecute()
        {
            // Each cell reports false until it has read a determined granted state, so Continue
            // stays disabled until then; an empty group would make All return true.
            return MandatoryPermissions.All(p => p.IsGranted);
        }

        private IEnumerable<PermissionSwitchActionCellViewModel> GetMandatoryPermissions(bool isAndroid, IPermissionManager permissionManager) 
        {
            // Example: on Android this yields one cell (Location); on any other platform it yields
            // two, Bluetooth and then LocationWhenInUse.
            if (isAndroid)
            {
                yield return CreatePermissionSwitchCell(permissionManager, PermissionTypesEnum.Location);
            }
            else
            {
                yield return CreatePermissionSwitchCell(permissionManager, PermissionTypesEnum.Bluetooth);
                yield return CreatePermissionSwitchCell(permissionManager, PermissionTypesEnum.LocationWhenInUse);
            }
        }

        private IEnumerable<PermissionSwitchActionCellViewModel> GetOptionalPermissions(IPermissionManager permissionManager)
        {
            yield return CreatePermissionSwitchCell(permissionManager, PermissionTypesEnum.Notification);
        }

        private void UpdateMandatoryInformationText()
        {
            // Collapses the warning only when every mandatory cell reports granted; a single
            // ungranted cell expands it.
            MandatoryInformationTextViewModel.IsCollapsed = MandatoryPermissions.All(p => p.IsGranted);
        }

        private PermissionSwitchActionCellViewModel CreatePermissionSwitchCell(IPermissionManager permissionManager, PermissionTypesEnum permissionType)
        {
            var switchCell = new PermissionSwitchActionCellViewModel(_applicationEvents, permissionManager, permissionType);
            // The cells raise PropertyChanged from UpdatePermission, and that event reaches
            // PermissionSwitchCellPropertyChanged.
            switchCell.PropertyChanged += PermissionSwitchCellPropertyChanged;

            return switchCell;
        }

        private void PermissionSwitchCellPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Other property changes, such as ValueTitle or ShowValueTitle, are ignored.
            if (e.PropertyName == nameof(PermissionSwitchActionCellViewModel.IsGranted))
            {
                ContinueCommand.NotifyCanExecuteChanged();
                UpdateMandatoryInformationText();
            }
        }
    }
}
