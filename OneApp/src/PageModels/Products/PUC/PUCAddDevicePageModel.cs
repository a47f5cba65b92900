/*
 * Drives a setup page for a product's two PUC outputs, A and B, using the product that
 * SetupConductor passes in. LoadSettingsAsync fetches the product's PUC source settings, then
 * builds three info cells for each output with a stored setting (non-null Id) and an add-device
 * cell for each output without one. The add, edit and done commands each write a PUCSourceSetting,
 * or null, into SetupConductor.Parameters and then advance to the next component, which reads that
 * choice. The more menu resets one output's setting, and a successful reset reloads the settings.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.PUC;
using OneApp.Helpers.Product;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Models.Enums;

namespace OneApp.PageModels.Products.PUC;

public class PUCAddDevicePageModel : FixedArchetypeModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PUCAddDevicePageModel));

    /// <summary>
    /// Null until the first load; every lookup uses ?. on it, so a missing list behaves like an
    /// output with no setting.
    /// </summary>
    private List<Core.Models.Product.PUC.PUCSourceSetting>? _settings;

    private readonly ISheetManager _sheetManager;
    private readonly PUCAssistant _pucAssistant;

    private readonly RelayCommand _openMoreMenuCommand;
    private readonly RelayCommand<PUCSourceSetting> _goToConnectedDeviceCommand;

    /// <summary>
    /// Both lists start empty, so HasPUCA and HasPUCB report false until settings load.
    /// </summary>
    private List<InfoActionCellViewModel> _pucAInfoActionViewModel = new();
    private List<InfoActionCellViewModel> _pucBInfoActionViewModel = new();
    /// <summary>
    /// Assigned only for an output whose setting has no Id; GetCommandAction never sets these back
    /// to null.
    /// </summary>
    private CommandActionCellViewModel? _pucACommandActionCellViewModel;
    private CommandActionCellViewModel? _pucBCommandActionCellViewModel;
    private Core.Interfaces.IProduct? _product;

    public PUCAddDevicePageModel(
        ISheetManager sheetManager,
        INotificationManager notificationManager)
    {
        _sheetManager = sheetManager;
        _pucAssistant = new(notificationManager);

        _openMoreMenuCommand = new RelayCommand(OpenMoreMenu);
        _goToConnectedDeviceCommand = new RelayCommand<PUCSourceSetting>(GoToConnectedDevice);
        // Each lambda fixes its output, so one EditPUC method serves both edit commands.
        EditPUCACommand = new RelayCommand(() => EditPUC(Core.Models.Product.PUC.PUCSettingsOutput.A));
        EditPUCBCommand = new RelayCommand(() => EditPUC(Core.Models.Product.PUC.PUCSettingsOutput.B));
        DoneCommand = new RelayCommand(Done);

        RightNavigationItems = new List<NavigationItem>
        {
            new(ImageType.navigation_menu, _openMoreMenuCommand)
        };

        PageTitle = FeatureResources.PUCTitle;

        // The footer's primary button runs the same Done logic as DoneCommand.
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralDone, DoneCommand);
    }

    #region Commands

    public RelayCommand EditPUCACommand { get; }
    public RelayCommand EditPUCBCommand { get; }
    public RelayCommand DoneCommand { get; }

    #endregion

    #region Properties

    /// <summary>
    /// Computed from the backing list, so the binding is not notified automatically when the list
    /// is replaced; LoadSettingsAsync raises the change itself.
    /// </summary>
    public bool HasPUCA => _pucAInfoActionViewModel.Any();
    public bool HasPUCB => _pucBInfoActionViewModel.Any();

    /// <summary>
    /// Inserts the output letter into the shared edit label resource.
    /// </summary>
    public string EditPUCAText => StringExtensions.SafeFormat(FeatureResources.PUCEditPUC, "A");
    public string EditPUCBText => StringExtensions.SafeFormat(FeatureResources.PUCEditPUC, "B");

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Secondary;

    public List<InfoActionCellViewModel> PUCAInfoActionViewModel
    {
        get => _pucAInfoActionViewModel;
        private set
        {
            Set(ref _pucAInfoActionViewModel, value);
        }
    }

    public List<InfoActionCellViewModel> PUCBInfoActionViewModel
    {
        get => _pucBInfoActionViewModel;
        private set
        {
            Set(ref _pucBInfoActionViewModel, value);
        }
    }

    public CommandActionCellViewModel? PUCACommandActionCellViewModel
    {
        get => _pucACommandActionCellViewModel;
        private set
        {
            Set(ref _pucACommandActionCellViewModel, value);
        }
    }

    public CommandActionCellViewModel? PUCBCommandActionCellViewModel
    {
        get => _pucBCommandActionCellViewModel;
        private set
        {
            Set(ref _pucBCommandActionCellViewModel, value);
        }
    }

    #endregion

    #region Lifecycle

    protected override Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
    {
        // Stores the product for the later load; while it is null, LoadSettingsAsync does nothing.
        _product = SetupConductor.Parameters.Product;
        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Settings load before the base load continues, so the cells exist before the base load
        // finishes.
        await LoadSettingsAsync();
        await base.OnDerivedLoadAsync();
    }

    #endregion

    #region Execution

    private async Task LoadSettingsAsync()
    {
        if (_product != null)
        {
            _settings = await _product.PUC.GetPUCSourceSettingsAsync();

            // Info cells are built before the command cells, but the two steps read the same
            // _settings independently, so their order has no effect.
            PUCAInfoActionViewModel = GetInfoActions(Core.Models.Product.PUC.PUCSettingsOutput.A);
            PUCBInfoActionViewModel = GetInfoActions(Core.Models.Product.PUC.PUCSettingsOutput.B);

            GetCommandAction(Core.Models.Product.PUC.PUCSettingsOutput.A);
            GetCommandAction(Core.Models.Product.PUC.PUCSettingsOutput.B);

            // Raised after both lists are replaced, because the HasPUC properties only read those
            // lists.
            RaisePropertyChanged(nameof(HasPUCA));
            RaisePropertyChanged(nameof(HasPUCB));
        }
    }

    /// <summary>
    /// For example, settings that contain only a B entry with an Id give output A a placeholder
    /// with no Id and an add-device cell for A; B gets no command cell.
    /// </summary>
    private void GetCommandAction(PUCSettingsOutput output)
    {
        PUCSourceSetting? puc_setting_a = _settings?.FirstOrDefault(x => x.PUCSetting?.Output == output);
        // The placeholder carries the output, so the next step knows which output to configure
        // even when no setting exists yet.
        puc_setting_a ??= new PUCSourceSetting()
        {
            PUCSetting = new PUCSetting()
            {
                Output = output
            }
        };

        // if the Id is null, it means that there is no settings so we show the add PUC A and PUC B commands
        if (puc_setting_a.Id == null)
        {
            if (output == PUCSettingsOutput.A)
            {
                // The setting, real or placeholder, becomes the command parameter that
                // GoToConnectedDevice stores in the conductor.
                PUCACommandActionCellViewModel = new(FeatureResources.PUCAddDevice, _goToConnectedDeviceCommand, ImageType.control_add, commandParameter: puc_setting_a);
            }
            else if (output == PUCSettingsOutput.B)
            {
                PUCBCommandActionCellViewModel = new(FeatureResources.PUCAddDevice, _goToConnectedDeviceCommand, ImageType.control_add, commandParameter: puc_setting_a);
            }
        }
    }

    private List<InfoActionCellViewModel> GetInfoActions(PUCSettingsOutput output)
    {
        // Uses the same lookup and placeholder rule as GetCommandAction, so each output ends up
        // with either info cells or an add cell.
        PUCSourceSetting? puc_setting = _settings?.FirstOrDefault(x => x.PUCSetting?.Output == output);
        puc_setting ??= new PUCSourceSetting
        {
            PUCSetting = new PUCSetting
            {
                Output = output
            }
        };

        List<InfoActionCellViewModel> info_action_view_model = new();

        // if the Id is not null, it means that there is a setting so we show the device, sound input and standby Info action cells
        if (puc_setting.Id != null)
        {
            // Expects a stored setting with an Id to carry a display name.
            info_action_view_model.Add(new InfoActionCellViewModel(puc_setting.DisplayName!, FeatureResources.GeneralDevice));
            info_action_view_model.Add(new InfoActionCellViewModel(_pucAssistant.GetFriendlyNameById(puc_setting?.Id), FeatureResources.ProductControlSoundInput));
            // The friendly standby text is resolved from the setting's standby option together
            // with the current product.
            info_action_view_model.Add(new InfoActionCellViewModel(_pucAssistant.GetFriendlyNameByStandbyOption(puc_setting?.PUCSetting?.StandbyOption, _product), FeatureResources.Standby));
        }

        return info_action_view_model;
    }

    private async void OpenMoreMenu()
    {
        string resetPUCAOption = FeatureResources.PUCAReset;
        string resetPUCBOption = FeatureResources.PUCBReset;

        List<string> optionsList =
        [
            resetPUCAOption,
            resetPUCBOption
        ];

        // The result is matched against the same localized strings that were offered; any other
        // result, such as a dismissed sheet, does nothing.
        string selectedOption = await _sheetManager.DisplaySelectListAsync(FeatureResources.PUCResetSettings, optionsList, null);
        if (selectedOption == resetPUCAOption)
        {
            await TryResetPUCSettingAsync(Core.Models.Product.PUC.PUCSettingsOutput.A);
            return;
        }

        if (selectedOption == resetPUCBOption)
        {
            await TryResetPUCSettingAsync(Core.Models.Product.PUC.PUCSettingsOutput.B);
        }
    }

    private async Task TryResetPUCSettingAsync(Core.Models.Product.PUC.PUCSettingsOutput output)
    {
        // Resets only when the product is known and the output has a stored setting with an Id;
        // otherwise the choice does nothing.
        PUCSourceSetting? puc_setting = _settings?.FirstOrDefault(x => x.PUCSetting.Output == output);
        if (_product is not null && puc_setting?.Id is not null)
        {
            if (await _product.PUC.ResetPUCSettingAsync(puc_setting.Id))
            {
                // A reload rebuilds the cells so the reset output shows its add-device cell again.
                await LoadSettingsAsync();
            }
            else
            {
                // On failure, the error is logged and the displayed cells stay as they were.
                _logger.Error($"Failed resetting PUC setting; output={output}");
            }
        }
    }

    private void GoToConnectedDevice(PUCSourceSetting? setting)
    {
        // The next component reads this setting from the conductor's parameters, so the setting is
        // stored before navigating.
        SetupConductor.Parameters.PUCSourceSetting = setting;
        SetupConductor.NextComponentAsync();
    }

    private void EditPUC(PUCSettingsOutput output)
    {
        // Null when the output has no stored setting or settings never loaded.
        SetupConductor.Parameters.PUCSourceSetting = _settings?.FirstOrDefault(x => x.PUCSetting.Output == output);

        SetupConductor.NextComponentAsync();
    }

    private void Done()
    {
        // Clears any setting left by an earlier add or edit, so the next component gets no
        // selected setting from this page.
        SetupConductor.Parameters.PUCSourceSetting = null;

        SetupConductor.NextComponentAsync();
    }

    #endregion
}
