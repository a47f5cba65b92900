namespace OneApp.Interfaces.Platform;

/// <summary>
/// Platform contract for the device the app runs on.
/// </summary>
public interface IAppDeviceInfo
{
}
