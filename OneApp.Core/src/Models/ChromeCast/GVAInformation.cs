/*
 * Mutable holder for a first-loading-screen flag and an IP address string.
 */
namespace OneApp.Core.Models.ChromeCast;

public class GVAInformation
{
    public bool HasShownFirstLoadingScreen { get; set; }
    public string IPAddress { get; set; }
}
