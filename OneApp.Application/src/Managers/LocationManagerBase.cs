/*
 * Base for location managers: IsLocationEnabled delegates to the subclass's
 * CheckIsLocationEnabled, and PermissionManager resolves the lazy permission manager on first
 * access.
 */
using System;
using OneApp.Application.Interfaces.Services;
using OneApp.SharedPlatforms.Interfaces.Permissions;

namespace OneApp.Application.Managers;

public abstract class LocationManagerBase
{
    private readonly IAppServices _appServices;
    private readonly Lazy<IPermissionManager> _permissionManager;

    public LocationManagerBase(IAppServices appServices, Lazy<IPermissionManager> permissionManager)
    {
        _appServices = appServices;
        _permissionManager = permissionManager;
    }

    protected IPermissionManager PermissionManager => _permissionManager.Value;

    public bool IsLocationEnabled() => CheckIsLocationEnabled();

    protected abstract bool CheckIsLocationEnabled();
}
