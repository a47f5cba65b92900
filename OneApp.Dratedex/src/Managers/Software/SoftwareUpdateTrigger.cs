/*
 * Names product software update states that can trigger update-state changes.
 */
namespace OneApp.Dratedex.Managers.Software;

public enum SoftwareUpdateTrigger
{
  ProductCheckingForUpdates,
  ProductIdle,
  ProductInstalling,
  ProductUpdateAvailable,
  ProductDownloading,
  ProductDownloaded,
  ProductFailed,
  RebootingAfterUpdate,
  ProductCheckOrDownloadFailed,
  ProductPendingRebootAfterUpdate
}
