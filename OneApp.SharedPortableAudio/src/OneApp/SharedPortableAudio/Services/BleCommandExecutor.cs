/*
 * Thin helpers that run one read or write on a Plugin.BLE characteristic through the shared
 * BleScheduler queue with a per-call timeout. Every failure becomes a null or false result instead
 * of an exception.
 */
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Logging;
using OneApp.SharedPlatforms.Ble;

namespace OneApp.SharedPortableAudio.Services
{
    public class BleCommandExecutor
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BleCommandExecutor));

        private const int CancellationReadWriteTokenTimeoutInSec = 10;

        public async Task<byte[]?> ReadAsync(ICharacteristic? characteristic, int timeoutInSec = CancellationReadWriteTokenTimeoutInSec)
        {
            // A null or unreadable characteristic returns null at once, without queueing anything.
            if (characteristic?.CanRead ?? false)
            {
                try
                {
                    // The timer starts here, before queueing, so time spent waiting in
                    // BleScheduler counts toward timeoutInSec (10 seconds by default).
                    CancellationTokenSource readCancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutInSec));
                    var returnTuple = await BleScheduler.Instance.EnqueueAsync(() => characteristic.ReadAsync(readCancellationTokenSource.Token));
                    // Item1 holds the bytes read; the other item of the tuple is discarded.
                    return returnTuple.Item1;
                }
                catch (Exception e)
                {
                    _logger.Warn(e, $"Failed reading characteristic, id={characteristic?.Id}");
                }
            }

            return null;
        }

        public async Task<bool> WriteAsync(ICharacteristic? characteristic, byte[] bytesToWrite, int timeoutInSec = CancellationReadWriteTokenTimeoutInSec)
        {
            if (characteristic?.CanWrite ?? false)
            {
                try
                {
                    CancellationTokenSource writeCancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutInSec));
                    int writeResultStatus = await BleScheduler.Instance.EnqueueAsync(() => characteristic.WriteAsync(bytesToWrite, writeCancellationTokenSource.Token));
                    // Only status 0 counts as success. Any other status, like any exception caught
                    // below, yields false.
                    return writeResultStatus == 0;
                }
                catch (Exception e)
                {
                    _logger.Warn(e, $"Failed writing to characteristic, id={characteristic?.Id}");
                }
            }

            return false;
        }
    }
}
