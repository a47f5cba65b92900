using OneApp.Core.Models;

namespace OneApp.SharedPortableAudio.Services;

/// <summary>
/// One device property backed by a GATT characteristic: read, write and change notifications.
/// </summary>
public interface IByteArrayProperty<TData, TPayload>
{
    Task<TData?> ReadAsync(CancellationToken token = default);

    Task<ResultBlockWithException<byte[]>> WriteAsync(TPayload payload, CancellationToken token = new CancellationToken());

    Task<bool> StartListeningToCharacteristicEventsAsync(CancellationToken token = new CancellationToken());

    Task StopListeningToCharacteristicEventsAsync();
}
