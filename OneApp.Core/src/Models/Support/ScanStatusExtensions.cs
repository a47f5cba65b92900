/*
 * A scan value counts as ready unless its status is Waiting, Failed or Error.
 */
namespace OneApp.Core.Models.Support
{
    public static class ScanStatusExtensions
    {
        public static bool IsScanValueReady(this ScanStatus scanStatus)
        {
            return scanStatus != ScanStatus.Waiting && scanStatus != ScanStatus.Failed && scanStatus != ScanStatus.Error;
        }
    }
}
