/*
 * Exposes the running app's current version as a string.
 */
namespace OneApp.Interfaces.Platform;

public interface IAppVersionTracking
{
    string CurrentVersion { get; }
}
