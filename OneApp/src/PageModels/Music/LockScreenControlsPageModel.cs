/*
 * Settings page with a single switch cell for lock screen controls, seeded from session storage.
 * Toggling the switch saves the new value and publishes a LockScreenEnabledOrDisabledMessage at
 * once. When the switch is turned off while local music is enabled, a warning prompt is also
 * shown, and declining it turns the switch back on. Because the prompt method is async void and
 * awaits the dialog, the save and publish run before the user has answered.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Messaging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.PageModels.Music;

public class LockScreenControlsPageModel : ListArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("LockScreenControlsPageModel");

    private readonly ISessionStorage _sessionStorage;
    private readonly ITinyMessengerHub _tinyMessenger;
    private readonly IDialogService _dialogService;
    /// <summary>
    /// Kept so that the prompt handler can set the switch back on after a declined warning.
    /// </summary>
    private SwitchActionCellViewModel _switchActionCellViewModel;

    public LockScreenControlsPageModel(ISessionStorage sessionStorage, ITinyMessengerHub tinyMessenger, IDialogService dialogService)
    {
        PageTitle = FeatureResources.PageTitleSettingsControls;

        _sessionStorage = sessionStorage.ThrowIfParameterIsNull(nameof(sessionStorage));
        _tinyMessenger = tinyMessenger.ThrowIfParameterIsNull(nameof(tinyMessenger));
        _dialogService = dialogService.ThrowIfParameterIsNull(nameof(dialogService));
        ListArchetypeType = ListArchetypeTypesEnum.ActionCells;
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var enableLockScreenControls = _sessionStorage.GetLockScreenControlsEnabled();
        // The cell starts from the stored value and passes itself to SetOnScreenControls when
        // toggled, so the handler reads the new state from its Value.
        _switchActionCellViewModel = new SwitchWithDescriptionActionCellViewModel(FeatureResources.ControlsLabelLockscreenEnabled, enableLockScreenControls, FeatureResources.LockScreenItunesLibraryInformation)
        {
            ToggledCommand = new CommunityToolkit.Mvvm.Input.RelayCommand<SwitchActionCellViewModel>(SetOnScreenControls)
        };
        ActionList.Add(_switchActionCellViewModel);

        return base.OnViewInitializedAsync(parameters);
    }

    private void SetOnScreenControls(SwitchActionCellViewModel switchCell)
    {
        // Called first, but it returns at the dialog's await, so the save below runs before any
        // answer is given.
        StartSaveEnableLockScreenControlsTimer(switchCell.Value);
        SetLockScreenControlsEnabledOrDisabled(switchCell.Value);
    }

    private async void StartSaveEnableLockScreenControlsTimer(bool enabled)
    {
        if (!enabled)
        {
            //Only show prompt if user tries to disable lockscreen controls when local music is enabled
            if (_sessionStorage.GetLocalMusicEnabled())
            {
                var proceeed = await _dialogService.ShowPromptAsync(FeatureResources.LocalMusicTurnOffLockScreenWarning,
                                                                    FeatureResources.GeneralWarning);
                // A revert happens only when the prompt is declined and the cell exists. The
                // revert sets only the cell's Value and does not write to storage here.
                if (!proceeed && _switchActionCellViewModel is not null)
                {
                    _switchActionCellViewModel.Value = true;
                    return;
                }
            }
        }

        // Reached when enabling, when local music is off, or when the warning is accepted.
        _logger.Debug(() => $"Set enable lockscreen controls to: {enabled}");
    }

    /// <summary>
    /// Persists the flag first, then broadcasts the same value through the messenger hub.
    /// </summary>
    private void SetLockScreenControlsEnabledOrDisabled(bool enabled)
    {
        _sessionStorage.SetLockScreenControlsEnabled(enabled);

        //Notify changes to the control center on ios
        _tinyMessenger.Publish(new LockScreenEnabledOrDisabledMessage(enabled));
    }
}
