/*
 * Classifies ConnectionResultsEnum values for callers that need to know three things: whether a
 * connection attempt actually ran, whether it failed, and whether the failure points at bonding.
 * Each method is a pure lookup over a fixed set of enum members. Members not listed fall to the
 * default: counted as performed, not failed, and not a bonding error.
 */
using OneApp.Core.Models.Ble;

namespace OneApp.Syrotec.Managers.Case;

public static class ConnectionResultsExtensions
{
    public static bool DidPerformActualConnectionProcesses(this ConnectionResultsEnum connectionResultsEnum)
    {
        // AlreadyConnected, AlreadyConnecting and TimedOutWaitingForDevice mean no new connection
        // work was started, and Unknown is grouped with them, so all four report false.
        bool didNotPerformConnection = connectionResultsEnum is
            ConnectionResultsEnum.AlreadyConnected or
            ConnectionResultsEnum.AlreadyConnecting or
            ConnectionResultsEnum.TimedOutWaitingForDevice or
            ConnectionResultsEnum.Unknown;
        return !didNotPerformConnection;
    }


	public static bool DidFail(this ConnectionResultsEnum connectionResult)
	{
        switch (connectionResult)
        {
			// Only these members count as failures. TimedOutWaitingForDevice falls through to
			// false, so that result counts as neither performed nor failed.
			case ConnectionResultsEnum.TimedOutConnecting:
			case ConnectionResultsEnum.FailedToConnectToGatt:
			case ConnectionResultsEnum.FailedToRunFoundationPreparationProcesses:
			case ConnectionResultsEnum.FailedToReadBaseServices:
			case ConnectionResultsEnum.FailedToInitializeGattService:
			case ConnectionResultsEnum.FailedToReadNecessaryCharacteristics:
			case ConnectionResultsEnum.FailedToPerformFoundationConnection:
			case ConnectionResultsEnum.FailedToInitializeManagers:
			case ConnectionResultsEnum.OtherError:
			case ConnectionResultsEnum.TimedOutConnectingAndProductIsBondedError:
			case ConnectionResultsEnum.FailedTryingToBondDevice:
			case ConnectionResultsEnum.BondingInvalidError:
				return true;
		}
        return false;
	}

    public static bool IsBondingInvalidError(this ConnectionResultsEnum connectionResultsEnum)
    {
        Unfinished.Maintenance.FUTURE("TimedOutConnectingAndProductIsBondedError is not necessarily because of invalid keys.");
        // All three members are also in DidFail's set, so a bonding error is always a failure as
        // well.
        return connectionResultsEnum is
            ConnectionResultsEnum.TimedOutConnectingAndProductIsBondedError or
            ConnectionResultsEnum.FailedTryingToBondDevice or
            ConnectionResultsEnum.BondingInvalidError;
    }
}
