/*
 * Builds the upgrade helpers around one FirmwareUpdateApi and one shared
 * AborterCoordinatorExecutor. The initializer and the offset getter abort through the same
 * instance that callers reach through Aborter.
 */
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Models.SoftwareUpdate;
using OneApp.Logging;
using System.Runtime.ExceptionServices;
using OneApp.Utilities.Exceptions;

namespace OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;

internal class CoordinatorExecutor
{
    public CoordinatorExecutor(FirmwareUpdateApi firmwareUpdateApi, string ownerName = "")
    {
        // The aborter is created first because both other executors take it in their constructors.
        var aborter = new AborterCoordinatorExecutor(firmwareUpdateApi, ownerName);
        Initializer = new InitializeUpgradeCoordinatorExecutor(firmwareUpdateApi, aborter, ownerName);
        OffsetGetter = new GetOffsetCoordinatorExecutor(firmwareUpdateApi, aborter, ownerName);
        Aborter = aborter;
    }

    internal InitializeUpgradeCoordinatorExecutor Initializer { get; }
    internal GetOffsetCoordinatorExecutor OffsetGetter { get; }
    internal AborterCoordinatorExecutor Aborter { get; }
    internal ConnectionValidityChecker ValidityChecker { get; } = new();
}
