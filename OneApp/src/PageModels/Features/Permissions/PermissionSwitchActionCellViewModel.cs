/*
 * Drives one switch cell that shows and requests a single permission type. On construction it
 * subscribes to application state changes and starts a background read of the current state.
 * Toggling the switch requests the permission, and returning to the foreground reads the state
 * again. Both paths end in UpdatePermission, which sets IsGranted and the value text. Owners call
 * Cleanup to remove the state-changed subscription.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.Permissions;

public class PermissionSwitchActionCellViewModel : ValueSwitchActionCellViewModel
{
    private readonly IApplicationEvents _applicationEvents;
    private readonly IPermissionManager _permissionManager;
    private readonly PermissionTypesEnum _permissionType;
    /// <summary>
    /// Null until a determined state has been read; IsGranted reports false until then.
    /// </summary>
    private bool? _isGranted;

    public PermissionSwitchActionCellViewModel(IApplicationEvents applicationEvents, IPermissionManager permissionManager, PermissionTypesEnum permissionType)
        : base(permissionType.Title(), string.Empty, false, false)
    {
        _applicationEvents = applicationEvents;
        _permissionManager = permissionManager;
        _permissionType = permissionType;

        ToggledCommand = new RelayCommand<ValueSwitchActionCellViewModel>(RequestPermissionCommand);
        _applicationEvents.StateChanged += ApplicationStateChanged;
        BackgroundTask.RunNonBlocking(GetPermissionsAsync());
    }

    public bool IsGranted
    {
        get => _isGranted ?? false;
        // Set raises PropertyChanged, which the permissions overview listens to so it can
        // re-evaluate its Continue command.
        private set => Set(ref _isGranted, value);
    }
    
    public void Cleanup()
    {
        _applicationEvents.StateChanged -= ApplicationStateChanged;
    }

    private void RequestPermissionCommand(ValueSwitchActionCellViewModel model)
    {
        BackgroundTask.RunNonBlocking(RequestPermissionsAsync());
    }

    private async Task GetPermissionsAsync()
    {
        var permissionResponse = await _permissionManager.GetPermissionStateAsync(_permissionType);
        // An undetermined state leaves the cell unchanged, so no value text is shown and IsGranted
        // keeps its previous value.
        if (permissionResponse.PermissionStatus.NotDetermined)
        {
            return;
        }
        
        UpdatePermission(permissionResponse.PermissionStatus.IsGranted);
    }

    private async Task RequestPermissionsAsync()
    {
        // ShowValueTitle becomes true after any determined state, so toggling prompts only while
        // the state is still unknown.
        if (ShowValueTitle)
        {
            return;
        }
        
        var permissionResponse = await _permissionManager.TryRequestPermissionIfNeededAsync(_permissionType);
        UpdatePermission(permissionResponse.PermissionStatus.IsGranted);
    }

    private void UpdatePermission(bool granted)
    {
        IsGranted = granted;
        // The value text tells the user whether the permission is currently allowed or not.
        ValueTitle = granted ? Unfinished.Permissions.Text("Allowed") : Unfinished.Permissions.Text("Not allowed");
        ShowValueTitle = true;
    }

    private void ApplicationStateChanged(object? sender, ApplicationEventArgs e)
    {
        // Only a return to the foreground re-reads the state, which picks up changes the user made
        // in the system settings.
        if (e.IsInBackground)
        {
            return;
        }

        BackgroundTask.RunNonBlocking(GetPermissionsAsync());
    }
}
