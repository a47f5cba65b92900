/*
 * Declares empty exception types, each marking one firmware-update failure case by its type alone,
 * with no extra data or message.
 */
namespace OneApp.Play.Managers.DFU.Exceptions;

public class OTALostBluetoothConnectionException : Exception
{
}

public class OTANoInternetConnectivityException : Exception
{
}

public class OTAPausedDuringUpdateException : Exception
{
}

public class OTAProductIsInAFailedStateException : Exception
{
}

public class OTAResumingUpdateIsNotSupportedException : Exception
{
}

public class OTATimeoutOnRecievingUpdateNotificationException : Exception
{
}
