/*
 * Writes a byte payload over BLE with backpressure, honouring a cancellation token and an optional
 * connectivity check.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.DFU;

public interface IBleDataSender
{
    Task WriteWithBackpressureAsync(byte[] payload, CancellationToken token, Func<bool> isConnectedFunc = null);
}
