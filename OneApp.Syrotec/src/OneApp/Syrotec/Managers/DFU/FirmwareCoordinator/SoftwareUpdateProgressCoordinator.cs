/*
 * Keeps the latest earbud and case progress reports and picks one for the UI, earbud first.
 */
using OneApp.Core.Models.Product.Software;

namespace OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;

public class SoftwareUpdateProgressCoordinator
{
    private SoftwareUpdateProgress? _latestEarbudProgress;
    private SoftwareUpdateProgress? _latestCaseProgress;

    public void OnEarbudProgress(SoftwareUpdateProgress progress)
    {
        _latestEarbudProgress = progress;
    }

    public void OnCaseProgress(SoftwareUpdateProgress progress)
    {
        _latestCaseProgress = progress;
    }

    /// <summary>
    /// When both are in progress the earbud report wins. A stored report remains until the next one
    /// replaces it, and null is returned when neither is in progress.
    /// </summary>
    public SoftwareUpdateProgress? GetUiProgress()
    {
        if (_latestEarbudProgress?.IsUpdateInProgress == true)
        {
            return _latestEarbudProgress;
        }

        if (_latestCaseProgress?.IsUpdateInProgress == true)
        {
            return _latestCaseProgress;
        }

        return null;
    }
}
