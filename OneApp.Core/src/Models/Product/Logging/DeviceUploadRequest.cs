/*
 * Two request shapes for uploading logs. One is for a device and carries its software version; the
 * other is for the app and carries its installation id. Both carry a file name, reason,
 * description and session key.
 */
namespace OneApp.Core.Models.Product.Logging;

public class DeviceUploadRequest
{
    public string SoftwareVersion { get; set; }

    public string FileName { get; set; }

    public UploadReason UploadReason { get; set; }

    public string Description { get; set; }

    public string SessionKey { get; set; }
}

public class AppLogsUploadRequest
{
    public string AppInstallationId { get; set; }

    public string FileName { get; set; }

    public UploadReason UploadReason { get; set; }

    public string Description { get; set; }

    public string SessionKey { get; set; }
}
